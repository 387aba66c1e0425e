/*
 * Renders a PRI segment for a booking. The price type chooses the qualifier pair and the amount:
 * trader purchase net, actual retail gross, actual retail net or target retail net. Amounts always
 * use two decimals and a period, whatever the culture. For example, an EkNetto of 12.5 with
 * HaendlerEkOhneMwSt gives PRI+AAA:12.50::NTP'.
 */
using System;
using System.Globalization;

namespace ElvoNex.Implementationen.Exporte.TELVINIA
{
    public class PriSegment : Segment
    {
        private readonly Preistyp _Preistyp;
        private readonly GlobaleDefinitionen.ExportAuswertungsdaten _Buchung;

        public PriSegment(Preistyp preis, GlobaleDefinitionen.ExportAuswertungsdaten buchung)
        {
            _Preistyp = preis;
            _Buchung = buchung;
        }

        public override string ToString()
        {
            return _FormatiereFuer();
        }

        private string _FormatiereFuer()
        {
            switch (_Preistyp)
            {
                case Preistyp.HaendlerEkOhneMwSt:
                    return string.Format("PRI+AAA:{0}::NTP'", _FormatierePreis(_Buchung.EkNetto));
                case Preistyp.VkPreisMitMwSt:
                    return string.Format("PRI+NTP:{0}::RTP'", _FormatierePreis(_Buchung.VkIstBrutto));
                case Preistyp.VkPreisOhneMwSt:
                    return string.Format("PRI+AAA:{0}::RTP'", _FormatierePreis(_Buchung.VkIstNetto));
                case Preistyp.VkSollOhneMwSt:
                    return string.Format("PRI+AAB:{0}::RTP'", _FormatierePreis(_Buchung.VkSollNetto));
                default:
                    // Any other price type fails only when the segment is rendered, not when it is
                    // constructed.
                    throw new Exception("Formatierung für diesen Preistyp ist nicht definiert");
            }
        }

        private string _FormatierePreis(decimal preis)
        {
            // Rounds to two places, so 3.456 becomes 3.46 and 7 becomes 7.00.
            return preis.ToString("0.00", CultureInfo.InvariantCulture);
        }
    }
}

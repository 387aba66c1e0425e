/*
 * Renders one price of a booking as a PRI segment. The Preistyp chosen at construction picks which
 * booking field is written and which qualifiers surround it. Every price is written with exactly
 * two decimals and a point.
 */
using System;
using System.Globalization;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte.BRINENEX
{
	/// <summary>
	/// Dieses Segment enthält den Bruttopreis
	/// </summary>
	public class PriSegment : Segment
	{
		private readonly Preistyp _Preistyp;
		private readonly ExportAuswertungsdaten _Buchung;

		public PriSegment(Preistyp preis, ExportAuswertungsdaten buchung)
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
					// Any other Preistyp value fails only when ToString runs, not in the
					// constructor.
					throw new Exception("Formatierung für diesen Preistyp ist nicht definiert");
			}
		}

		private string _FormatierePreis(decimal preis)
		{
			// The invariant culture keeps a point as the decimal separator even under a German
			// culture; 12.5m becomes 12.50 and 3.456m becomes 3.46.
			return preis.ToString("0.00", CultureInfo.InvariantCulture);
		}
	}
}

/*
 * Fills the inherited segment list for a sales report message. Each message gets one header with
 * the message identity, the creation date, the report start and end dates, the dealer, the
 * manufacturer and the currency. A location and day header follows for each new branch and day,
 * then a line item with four prices and a quantity for each booking. _Filiale and _Tag keep the
 * current branch and day between calls, so bookings of one branch and day get a single group
 * header only if they arrive one after another.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using ElvoNex.Implementationen.Edifact;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte.BRINENEX.SalesReport
{
    public class NachrichtenErsteller : SlsRptNachrichtenErstellerBasis
    {
        protected override void _ErstelleNachrichtenKopf(IList<ExportAuswertungsdaten> auswertungsdaten, string hauswaehrung, int dateinr, int nachrichtennr, string mandantengln)
        {
            _Segmente.Add(new UnhSegment(nachrichtennr.ToString(CultureInfo.InvariantCulture)));
            _Segmente.Add(new BgmSegment(BgmTyp.Verkaufsbericht, nachrichtennr.ToString(CultureInfo.InvariantCulture)));
            _Segmente.Add(new DtmSegment(Datumstyp.ErstellungDesExportsLang, AktuellesDatum()));
            _Segmente.Add(new DtmSegment(Datumstyp.ReportStart, _ErmittleReportStartDatum(auswertungsdaten)));
            _Segmente.Add(new DtmSegment(Datumstyp.ReportEnde, _ErmittleReportEndeDatum(auswertungsdaten)));
            _Segmente.Add(new NadSegment(Partnertyp.Haendler, mandantengln));
            _Segmente.Add(new NadSegment(Partnertyp.Hersteller, _ErmittleHerstellerGln(auswertungsdaten)));
            _Segmente.Add(new CuxSegment(hauswaehrung));
        }

        protected override void _ErstelleGruppenKopf(ExportAuswertungsdaten buchung)
        {
            // Time of day is dropped before comparing, so bookings at 09:00 and 17:30 on the same
            // day at the same branch share one header.
            if (_Filiale.Equals(buchung.GlnFiliale) && _Tag.Date.Equals(buchung.BuchungsDatum.Date))
            {
                return;
            }

            _Filiale = buchung.GlnFiliale;
            _Tag = buchung.BuchungsDatum.Date;
            _Segmente.Add(new LocSegment(_Filiale));
            _Segmente.Add(new DtmSegment(Datumstyp.VerkaufLang, _Tag));
        }

        protected override void _ErstelleVorgang(ExportAuswertungsdaten buchung, int zaehler)
        {
            // The same booking feeds every price segment; only the price type differs between
            // them.
            _Segmente.Add(new LinSegment(buchung, zaehler){Aktion = "4"});
            _Segmente.Add(new PriSegment(Preistyp.VkPreisOhneMwSt, buchung));
            _Segmente.Add(new PriSegment(Preistyp.VkPreisMitMwSt, buchung));
            _Segmente.Add(new PriSegment(Preistyp.VkSollOhneMwSt, buchung));
            _Segmente.Add(new PriSegment(Preistyp.HaendlerEkOhneMwSt, buchung));
            _Segmente.Add(new QtySegment(buchung));
        }
    }
}

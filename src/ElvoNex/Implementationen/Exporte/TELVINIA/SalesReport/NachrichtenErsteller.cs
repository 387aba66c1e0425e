/*
 * Fills a sales report message for the base builder: eight header segments, a LOC and DTM pair
 * whenever branch or day changes between consecutive records, and nine segments per record. Only
 * the immediately preceding record is compared, so a branch and day that reappear after another
 * group open a new group. Example: two records of one branch on one day give 8 header, 2 group and
 * 18 record segments, so the base's UNT reports 29.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte.TELVINIA.SalesReport
{
    public class NachrichtenErsteller : SlsRptNachrichtenErstellerBasis
    {
        protected override void _ErstelleNachrichtenKopf(IList<ExportAuswertungsdaten> auswertungsdaten, string hauswaehrung, int dateinr, int nachrichtennr, string mandantengln)
        {
            _Segmente.Add(new UnhSegment(nachrichtennr.ToString(CultureInfo.InvariantCulture)));
            _Segmente.Add(new BgmSegment(BgmTyp.Verkaufsbericht, nachrichtennr.ToString(CultureInfo.InvariantCulture)));
            // The creation time comes from the shared, replaceable clock. The report range uses
            // the earliest and latest booking times of the given records.
            _Segmente.Add(new DtmSegment(Datumstyp.ErstellungDesExportsKurz, AktuellesDatum()));
            _Segmente.Add(new DtmSegment(Datumstyp.ReportStart, _ErmittleReportStartDatum(auswertungsdaten)));
            _Segmente.Add(new DtmSegment(Datumstyp.ReportEnde, _ErmittleReportEndeDatum(auswertungsdaten)));
            _Segmente.Add(new NadSegment(Partnertyp.Haendler, mandantengln));
            // The manufacturer GLN is taken from the first record alone.
            _Segmente.Add(new NadSegment(Partnertyp.Hersteller, _ErmittleHerstellerGln(auswertungsdaten)));
            _Segmente.Add(new CuxSegment(hauswaehrung));
        }

        protected override void _ErstelleGruppenKopf(ExportAuswertungsdaten buchung)
        {
            // Same branch and same day as the open group, so no new LOC and DTM pair is written.
            if (_Filiale.Equals(buchung.GlnFiliale) && _Tag.Date.Equals(buchung.BuchungsDatum.Date))
            {
                return;
            }

            _Filiale = buchung.GlnFiliale;
            // Only the date is stored, so bookings at different times on the same day share one
            // group.
            _Tag = buchung.BuchungsDatum.Date;

            _Segmente.Add(new LocSegment(_Filiale));
            _Segmente.Add(new DtmSegment(Datumstyp.VerkaufKurz, _Tag));
        }

        protected override void _ErstelleVorgang(ExportAuswertungsdaten buchung, int zaehler)
        {
            // zaehler numbers lines from 1 across the whole message, not per group.
            _Segmente.Add(new LinSegment(buchung, zaehler));
            _Segmente.Add(new PiaSegment(buchung));
            _Segmente.Add(new ImdSegment(ImdTyp.Groesse, buchung.Groesse));
            _Segmente.Add(new ImdSegment(ImdTyp.Farbe, buchung.Farbe));
            _Segmente.Add(new PriSegment(Preistyp.VkPreisOhneMwSt, buchung));
            _Segmente.Add(new PriSegment(Preistyp.VkPreisMitMwSt, buchung));
            _Segmente.Add(new PriSegment(Preistyp.VkSollOhneMwSt, buchung));
            _Segmente.Add(new PriSegment(Preistyp.HaendlerEkOhneMwSt, buchung));
            _Segmente.Add(new QtySegment(buchung));
        }
    }
}

/*
 * Writes the header and line segments of an inventory transfer INVRPT message. The header uses the
 * message number for both UNH and BGM, adds a creation date and a transfer date, then four NAD
 * parties: the trader from mandantengln, and the manufacturer, releasing branch and receiving
 * branch taken from the data. Each booking adds a LIN segment followed by its QTY segment.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte.BRINENEX.InventoryUReport
{
    public class NachrichtenErsteller : InvRptNachrichtenErstellerBasis
    {
        protected override void _ErstelleNachrichtenKopf(IList<ExportAuswertungsdaten> auswertungsdaten, string hauswaehrung, int dateinr, int nachrichtennr, string mandantengln)
        {
            _Segmente.Add(new UnhSegment(nachrichtennr.ToString(CultureInfo.InvariantCulture)));
            _Segmente.Add(new BgmSegment(BgmTyp.Umlagerungsbericht, nachrichtennr.ToString(CultureInfo.InvariantCulture)));
            _Segmente.Add(new DtmSegment(Datumstyp.ErstellungDesExportsLang, AktuellesDatum()));
            _Segmente.Add(new DtmSegment(Datumstyp.Umlagerung, _ErmittleReportStartDatum(auswertungsdaten)));
            _Segmente.Add(new NadSegment(Partnertyp.Haendler, mandantengln));
            _Segmente.Add(new NadSegment(Partnertyp.Hersteller, _ErmittleHerstellerGln(auswertungsdaten)));
            _Segmente.Add(new NadSegment(Partnertyp.AbgebendeFiliale, _ErmittleFilialGln(auswertungsdaten)));
            // The receiving branch is read from the first row only.
            _Segmente.Add(new NadSegment(Partnertyp.AnnehmendeFiliale, _ErmittleAnnehmendeFilialeGln(auswertungsdaten)));
        }

        protected override void _ErstelleVorgang(ExportAuswertungsdaten buchung, int zaehler)
        {
            // Every line carries action code "4", set through the initializer on LIN.
            _Segmente.Add(new LinSegment(buchung, zaehler){Aktion = "4"});
            _Segmente.Add(new QtySegment(buchung));
        }

        private string _ErmittleAnnehmendeFilialeGln(IEnumerable<ExportAuswertungsdaten> auswertungsdaten)
        {
            // First() throws InvalidOperationException when the list is empty.
            return auswertungsdaten.First().GlnFiliale2;
        }
    }
}

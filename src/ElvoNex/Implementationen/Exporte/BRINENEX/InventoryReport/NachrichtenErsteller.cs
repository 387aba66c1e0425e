/*
 * Fills the shared segment list with the segments of an inventory report message by overriding two
 * steps of the InvRpt message base. The header step adds, in this order, the message, document,
 * creation date, stock date and three party segments. Each call for a booking adds a line, a
 * quantity and two price segments.
 */
using System.Collections.Generic;
using System.Globalization;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte.BRINENEX.InventoryReport
{
    public class NachrichtenErsteller
        : InvRptNachrichtenErstellerBasis
    {
        protected override void _ErstelleNachrichtenKopf(IList<ExportAuswertungsdaten> auswertungsdaten, 
                                                         string hauswaehrung, 
                                                         int dateinr,
                                                         int nachrichtennr,
                                                         string mandantengln)
        {
            // The message number is formatted with invariant culture so the text does not depend
            // on the server culture. The same text is reused as the document number in the BGM
            // segment.
            _Segmente.Add(new UnhSegment(nachrichtennr.ToString(CultureInfo.InvariantCulture)));
            _Segmente.Add(new BgmSegment(BgmTyp.Lagerbestandsbericht, nachrichtennr.ToString(CultureInfo.InvariantCulture)));
            _Segmente.Add(new DtmSegment(Datumstyp.ErstellungDesExportsLang, AktuellesDatum()));
            // The stock date comes from the report start date derived from the data rows. The line
            // above stamps the current date as the creation date.
            _Segmente.Add(new DtmSegment(Datumstyp.Bestand, _ErmittleReportStartDatum(auswertungsdaten)));
            // The client GLN passed in fills the Haendler party; the Hersteller and Filiale GLNs
            // are taken from the data rows.
            _Segmente.Add(new NadSegment(Partnertyp.Haendler, mandantengln));
            _Segmente.Add(new NadSegment(Partnertyp.Hersteller, _ErmittleHerstellerGln(auswertungsdaten)));
            _Segmente.Add(new NadSegment(Partnertyp.Filiale, _ErmittleFilialGln(auswertungsdaten)));
           }

        protected override void _ErstelleVorgang(ExportAuswertungsdaten buchung, int zaehler)
        {
            // Every line gets Aktion "4"; the counter and the booking are handed to the LIN
            // segment together.
            _Segmente.Add(new LinSegment(buchung, zaehler){Aktion = "4"});
            _Segmente.Add(new QtySegment(buchung));
            // Two PRI segments follow, of types VkSollOhneMwSt and HaendlerEkOhneMwSt in that
            // order, both read from the same booking.
            _Segmente.Add(new PriSegment(Preistyp.VkSollOhneMwSt,buchung));
            _Segmente.Add(new PriSegment(Preistyp.HaendlerEkOhneMwSt,buchung));
        }

    }
}

/*
 * Builds the segment list of an inventory report message by overriding two hooks of its base
 * class: one appends the header segments and the other appends the item segments for a single
 * booking. Both only append to the inherited _Segmente list, so the order of the Add calls is the
 * order the segments end up in that list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte.TELVINIA.InventoryReport
{
    public class NachrichtenErsteller : InvRptNachrichtenErstellerBasis
    {
        protected override void _ErstelleNachrichtenKopf(IList<ExportAuswertungsdaten> auswertungsdaten, 
                                                         String hauswaehrung, 
                                                         Int32 dateinr, 
                                                         Int32 nachrichtennr, 
                                                         String mandantengln)
        {
            // The message and file numbers are formatted with the invariant culture, so the digits
            // do not depend on the machine's locale settings.
            this._Segmente.Add(new UnhSegment(nachrichtennr.ToString(CultureInfo.InvariantCulture)));
            this._Segmente.Add(new BgmSegment(BgmTyp.Lagerbestandsbericht, dateinr.ToString(CultureInfo.InvariantCulture)));
            this._Segmente.Add(new DtmSegment(Datumstyp.ErstellungDesExportsLang, AktuellesDatum()));
            // The stock date is derived from the whole evaluation data list, while the creation
            // date above is simply the current date.
            this._Segmente.Add(new DtmSegment(Datumstyp.Bestand, _ErmittleReportStartDatum(auswertungsdaten)));

            this._Segmente.Add(new NadSegment(Partnertyp.Haendler, mandantengln));
            this._Segmente.Add(new NadSegment(Partnertyp.Hersteller, _ErmittleHerstellerGln(auswertungsdaten)));
            this._Segmente.Add(new NadSegment(Partnertyp.Filiale, _ErmittleFilialGln(auswertungsdaten)));
        }
        /// <summary>
        /// The counter passed in numbers the LIN segment, and every following segment describes
        /// that same booking.
        /// </summary>
        protected override void _ErstelleVorgang(ExportAuswertungsdaten buchung, Int32 zaehler)
        {
            this._Segmente.Add(new LinSegment(buchung, zaehler));

            this._Segmente.Add(new PiaSegment(buchung));
            this._Segmente.Add(new ImdSegment(ImdTyp.Groesse, buchung.Groesse));
            this._Segmente.Add(new ImdSegment(ImdTyp.Farbe, buchung.Farbe));
            this._Segmente.Add(new QtySegment(buchung));
            // Two price segments are added in a fixed order, first the target selling price and
            // then the dealer purchase price, both without VAT and both read from the same
            // booking.
            this._Segmente.Add(new PriSegment(Preistyp.VkSollOhneMwSt, buchung));
            this._Segmente.Add(new PriSegment(Preistyp.HaendlerEkOhneMwSt, buchung));
        }
    }
}

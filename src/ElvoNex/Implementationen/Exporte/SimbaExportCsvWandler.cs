/*
 * Maps a SimbaExport to a SimbaExportCsv row by copying eight fields (record type, amount, contra
 * account, document number, document date, account, cost centre and currency) and setting every
 * other column to null.
 */
using ElvoNex.Implementationen.Exporte.Abbildungen;
using ElvoNex.Tools.CsvExport;

namespace ElvoNex.Implementationen.Exporte
{
    public class SimbaExportCsvWandler : CsvWandlerBasis<SimbaExport, SimbaExportCsv>
    {
        #region Protected Methoden

        /// <summary>
        /// Needs a non-null export; the first member access would throw otherwise.
        /// </summary>
        protected override SimbaExportCsv _Wandle(SimbaExport export)
        {
            // Buchungstext is also left null here, so no posting text reaches the row from this
            // mapping.
            return new SimbaExportCsv
            {
                SatzKennung = export.SatzKennung,
                Buchungsbetrag = export.Buchungsbetrag,
                SonderfunktionsKennzeichen = null,
                UmsatzsteuerErfassungskennziffer = null,
                Gegenkonto = export.Gegenkonto,
                BelegNummer = export.BelegNummer,
                ZahlungsKonditionen = null,
                BelegDatum = export.BelegDatum,
                ValutaDatum = null,
                Konto = export.Konto,
                Kostenstelle = export.Kostenstelle,
                Kostentraeger = null,
                Skontobetrag = null,
                Buchungstext = null,
                Waehrung = export.Waehrung,
                FremdWaehrung = null,
                FremdWaehrungBetrag = null,
                UmsatzsteuerId = null,
                EgUmsatzsteuerProzentsatz = null,
                Mahnstufe = null,
                MengenKennzeichen = null,
                Menge = null,
                UStFallunterscheidung = null,
                UStEuLand = null,
                DateinameVerknuepfterBeleg = null,
                SatzkennungZwg = null,
                ZuwendungsArt = null,
                Spendennummer = null,
                Projektnummer = null,
                ZuwendungsBestaetigung = null,
                BezeichnungSachspende = null,
                HerkunftsKennzeichenSachspende = null,
                HerkunftsNachweisSachspende = null,
            };
        }

        #endregion Protected Methoden
    }
}

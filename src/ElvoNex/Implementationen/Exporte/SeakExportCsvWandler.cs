/*
 * Turns one SeakExport record into a SeakExportCsv row for the CSV base class. FilialNr fills
 * Krit1, Warengruppe fills Krit2, and the other values copy across under the same names.
 */
using ElvoNex.Implementationen.Exporte.Abbildungen;

namespace ElvoNex.Implementationen.Exporte
{
    public class SeakExportCsvWandler : Tools.CsvExport.CsvWandlerBasis<SeakExport, SeakExportCsv>
    {
        protected override SeakExportCsv _Wandle(SeakExport export)
        {
            return new SeakExportCsv()
            {
                BuchungsDatum = export.BuchungsDatum,
                Krit1 = export.FilialNr,
                Krit2 = export.Warengruppe,
                BelegId = export.BelegId,
                VerkaeuferNr = export.VerkaeuferNr,
                Umsatz = export.Umsatz,
                RohErtrag = export.RohErtrag,
                ArtikelAnzahl = export.ArtikelAnzahl
            };
        }
    }
}

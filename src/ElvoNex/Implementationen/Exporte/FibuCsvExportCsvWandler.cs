/*
 * Passes each FibuCsvExport record through unchanged, since the row builder formats the same type
 * it receives.
 */
using ElvoNex.Implementationen.Exporte.Abbildungen;
using ElvoNex.Tools.CsvExport;

namespace ElvoNex.Implementationen.Exporte
{
    public class FibuCsvExportCsvWandler : CsvWandlerBasis<FibuCsvExport, FibuCsvExport>
    {
        #region Protected Methoden

        protected override FibuCsvExport _Wandle(FibuCsvExport export)
        {
            return export;
        }

        #endregion Protected Methoden
    }
}

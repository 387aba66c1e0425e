/*
 * Extends the CSV export writer for SeakExport records with a parameterless SchreibeDateikopf
 * step.
 */
using ElvoNex.Implementationen.Exporte.Abbildungen;
using ElvoNex.Tools.CsvExport;

namespace ElvoNex.Implementationen.Exporte
{
    public interface ISeakExportSchreiber : ICsvExportSchreiber<SeakExport>
    {
        void SchreibeDateikopf();
    }
}

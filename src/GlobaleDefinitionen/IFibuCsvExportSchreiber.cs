/*
 * Contract for a FiBu CSV export writer that exposes the export file name, builds that name, and
 * writes the file header.
 */
using ElvoNex.Implementationen.Exporte.Abbildungen;
using ElvoNex.Tools.CsvExport;

namespace GlobaleDefinitionen
{
    public interface IFibuCsvExportSchreiber : ICsvExportSchreiber<FibuCsvExport>
    {
        string ExportDateiname { get; }

        void ErstelleDateinamen(ServerParameter serverParameter);

        void SchreibeDateikopf(ServerParameter serverParameter);
    }
}

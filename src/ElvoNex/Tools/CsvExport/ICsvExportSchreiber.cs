/*
 * Declares a CSV export writer that prepares a target file, writes records one at a time, then
 * moves the finished export.
 */
namespace ElvoNex.Tools.CsvExport
{
    public interface ICsvExportSchreiber<T>
    {
        void BereiteCsvExportVor(string exportdatei);

        void SchreibeCsvZeile(T datensatz);

        void VerschiebeCsvExport();
    }
}

/*
 * Declares turning one export record into the text of a single CSV line.
 */
namespace ElvoNex.Tools.CsvExport
{
    public interface ICsvExportSatzErsteller<T>
    {
        string ErstelleZeileAus(T exportCsv);
    }
}

/*
 * Declares building the accounting CSV export file name from server parameters.
 */
namespace GlobaleDefinitionen
{
    public interface IFibuCsvExportDateinamenErsteller
    {
        string Erstelle(ServerParameter parameter);
    }
}

/*
 * Contract that builds the Tagesumsatz export file name from the caller's parameters.
 */
namespace GlobaleDefinitionen
{
    public interface ITagesumsatzExportDateinamenErsteller
    {
        string Erstelle(ServerParameter parameter);
    }
}

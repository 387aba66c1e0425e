/*
 * Contract that builds the Seak export file name from the caller's parameters.
 */
namespace GlobaleDefinitionen
{
    public interface ISeakExportDateinamenErsteller
    {
        string Erstelle(ServerParameter parameter);
    }
}

/*
 * Declares building an export file name from mandant, supplier and file number.
 */
namespace GlobaleDefinitionen
{
    public interface IDateinamenErsteller
    {
        string Erstelle(ServerParameter serverParameter, string mandant, string lieferant, int dateiNr);
    }
}

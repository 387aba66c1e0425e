/*
 * INVRPT names: the two padded 13-digit numbers, a six-digit file number and the time.
 */
namespace ElvoNex.Implementationen.Exporte.TELVINIA.InventoryReport
{
    public class DateinamenErsteller : DateinamenErstellerTelviniaBasis
    {
        public DateinamenErsteller()
        {
            _Format = "{0}_{1}_{2}_INVRPT_{3}.EDI";
        }
    }
}

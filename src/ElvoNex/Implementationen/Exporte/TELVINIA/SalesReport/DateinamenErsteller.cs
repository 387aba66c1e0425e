/*
 * Sets the file name pattern for the base class to fill in: four placeholders, the fixed part
 * SLSRPT and the extension .EDI.
 */
using GlobaleDefinitionen;
using ElvoNex.Implementationen.Exporte;

namespace ElvoNex.Implementationen.Exporte.TELVINIA.SalesReport
{
    public class DateinamenErsteller : DateinamenErstellerTelviniaBasis
    {
        public DateinamenErsteller()
        {
            _Format = "{0}_{1}_{2}_SLSRPT_{3}.EDI";

        }
    }
}

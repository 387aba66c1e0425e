/*
 * Subclass of VerzeichnisHochladerBasis whose only change is the EDEM format it sets.
 */
using Implementationen.EDI;

namespace ElvoNex.Implementationen.Exporte.BTE.SalesReport
{
    public class BteSlsRptVerzeichnisHochlader : VerzeichnisHochladerBasis
    {
        protected override void _SetzeEdemFormat()
        {
            _EdemFormat = "BTESLSRPT";
        }
    }
}

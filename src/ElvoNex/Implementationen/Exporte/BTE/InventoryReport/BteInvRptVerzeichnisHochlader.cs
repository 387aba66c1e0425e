/*
 * Subclass of VerzeichnisHochladerBasis whose only change is the EDEM format it sets.
 */
using Implementationen.EDI;

namespace ElvoNex.Implementationen.Exporte.BTE.InventoryReport
{
    public class BteInvRptVerzeichnisHochlader : VerzeichnisHochladerBasis
    {
        protected override void _SetzeEdemFormat()
        {
            _EdemFormat = "BTEINVRPT";
        }
    }
}

/*
 * Uploads the inventory transfer report directory; it adds to VerzeichnisHochladerBasis only the
 * Edem format key "ECCINVURPT".
 */
using GlobaleDefinitionen;
using Implementationen;
using Implementationen.EDI;

namespace ElvoNex.Implementationen.Exporte.BRINENEX.InventoryUReport
{
    public class ReportVerzeichnisHochlader : VerzeichnisHochladerBasis
    {
        public ReportVerzeichnisHochlader()
        {
        }

        public ReportVerzeichnisHochlader(IVerzeichnisBasisOperationen verzeichnisBasisOperationen, IDateiHochlader dateiHochlader, IEdemService edemImplementation) : base(verzeichnisBasisOperationen, dateiHochlader, edemImplementation)
        {
        }

        protected override void _SetzeEdemFormat()
        {
            _EdemFormat = "ECCINVURPT";
        }
    }
}

/*
 * Directory uploader for inventory reports. It only sets the format identifier DCCINVRPT for the
 * base uploader, and offers a parameterless constructor plus one that injects directory
 * operations, file uploader and service.
 */
using Implementationen;
using Implementationen.EDI;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte.TELVINIA.InventoryReport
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
            _EdemFormat = "DCCINVRPT";
        }
    }
}

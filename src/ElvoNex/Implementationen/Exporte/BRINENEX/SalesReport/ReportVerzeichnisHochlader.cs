/*
 * Uploads report directories through the shared base class, which gets its file operations,
 * uploader and EDEM service either by injection or from its own default constructor.
 */
using GlobaleDefinitionen;
using Implementationen;
using Implementationen.EDI;

namespace ElvoNex.Implementationen.Exporte.BRINENEX.SalesReport
{
    public class ReportVerzeichnisHochlader : VerzeichnisHochladerBasis
    {
        public ReportVerzeichnisHochlader() 
        {
        }

        public ReportVerzeichnisHochlader(IVerzeichnisBasisOperationen verzeichnisBasisOperationen, 
            IDateiHochlader dateiHochlader, IEdemService edemImplementation) : 
                base(verzeichnisBasisOperationen, dateiHochlader, edemImplementation)
        {
        }

        protected override void _SetzeEdemFormat()
        {
            // Sets the fixed format identifier for this report type.
            _EdemFormat = "ECCSLSRPT";
        }
    }
}

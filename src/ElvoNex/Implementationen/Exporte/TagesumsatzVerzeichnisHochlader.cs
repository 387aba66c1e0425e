/*
 * Uploads the daily sales folder through the shared directory uploader base. Its only own
 * behaviour is the edem format it sets through the base class hook.
 */
using GlobaleDefinitionen;
using Implementationen;
using Implementationen.EDI;
using JetBrains.Annotations;

namespace ElvoNex.Implementationen.Exporte
{
    [UsedImplicitly]
    public class TagesumsatzVerzeichnisHochlader : VerzeichnisHochladerBasis, ITagesumsatzVerzeichnisHochlader
    {
        /// <summary>
        /// Relies on the base class's parameterless constructor for its services.
        /// </summary>
        public TagesumsatzVerzeichnisHochlader()
        {
        }

        public TagesumsatzVerzeichnisHochlader(IVerzeichnisBasisOperationen verzeichnisBasisOperationen, IDateiHochlader dateiHochlader, IEdemService edemService)
            : base(verzeichnisBasisOperationen, dateiHochlader, edemService)
        {
        }

        protected override void _SetzeEdemFormat()
        {
            _EdemFormat = "TAUMEXP";
        }
    }
}

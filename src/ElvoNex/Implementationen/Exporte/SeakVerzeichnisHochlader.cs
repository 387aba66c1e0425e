/*
 * Directory uploader whose only difference from VerzeichnisHochladerBasis is the EDEM format code
 * "SEAKEXP", set through the _SetzeEdemFormat hook; both constructors pass straight to the base.
 */
using GlobaleDefinitionen;
using Implementationen;
using Implementationen.EDI;

namespace ElvoNex.Implementationen.Exporte
{
    public class SeakVerzeichnisHochlader : VerzeichnisHochladerBasis, ISeakVerzeichnisHochlader
    {
        public SeakVerzeichnisHochlader()
        {
        }

        public SeakVerzeichnisHochlader(IVerzeichnisBasisOperationen verzeichnisBasisOperationen,
            IDateiHochlader dateiHochlader, IEdemService edemService)
            : base(verzeichnisBasisOperationen, dateiHochlader, edemService)
        {
        }

        #region Overrides of VerzeichnisHochladerBasis
        protected override void _SetzeEdemFormat()
        {
            #region Codezeilen
            // Identifies these uploads as SEAK exports.
            _EdemFormat = "SEAKEXP";
            #endregion Codezeilen
        }
        #endregion Overrides of VerzeichnisHochladerBasis
    }
}

/*
 * Directory uploader for SQL script exports that sets the EDEM format code "SKRIPTEXP" and, before
 * the base copies files to the FTP server, sets the uploader's DateiVerschieben to false and
 * DateiLoeschen to true. The explicit interface method forwards unchanged to the base
 * LadeVerzeichnisHoch.
 */
using GlobaleDefinitionen;
using Implementationen;
using Implementationen.EDI;

namespace ElvoNex.Implementationen.Exporte
{
    public class SqlSkriptVerzeichnisHochlader : VerzeichnisHochladerBasis, ISqlSkriptVerzeichnisHochlader
    {
        #region Constructor
        public SqlSkriptVerzeichnisHochlader()
        {
        }

        public SqlSkriptVerzeichnisHochlader(IVerzeichnisBasisOperationen verzeichnisBasisOperationen, IDateiHochlader dateiHochlader, IEdemService edemService)
            : base(verzeichnisBasisOperationen, dateiHochlader, edemService)
        {
        }
        #endregion

        #region Overrides of VerzeichnisHochladerBasis
        protected override void _SetzeEdemFormat()
        {
            #region Codezeilen
            _EdemFormat = "SKRIPTEXP";
            #endregion Codezeilen
        }

        protected override void _KopiereDateienAufDenFtpserver()
        {
            #region Codezeilen
            // Set on every copy, just before the base logic runs, so these flags apply to this
            // upload.
            _DateiHochlader.DateiVerschieben = false;
            _DateiHochlader.DateiLoeschen = true;
            base._KopiereDateienAufDenFtpserver();
            #endregion Codezeilen
        }
        #endregion Overrides of VerzeichnisHochladerBasis

        #region Implementation of ISqlSkriptVerzeichnisHochlader
        void ISqlSkriptVerzeichnisHochlader.LadeVerzeichnisHoch(ServerParameter serverParameter, string verzeichnis, decimal exportNr)
        {
            // The interface call is forwarded unchanged, so the override above still applies.
            base.LadeVerzeichnisHoch(serverParameter, verzeichnis, exportNr);
        }
        #endregion
    }
}

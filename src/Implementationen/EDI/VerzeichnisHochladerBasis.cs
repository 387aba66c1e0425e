/*
 * Base for folder uploads. The subclass sets the interface format, and an upload either looks up
 * the first target of that format or takes a given target number. That number is handed to the
 * shared IDateiHochlader; each matching file of the folder is then uploaded in name order, and
 * every collected problem is written to the error log instead of thrown. Server parameters and
 * folder are kept in fields, so concurrent calls on one instance share them.
 */
using System;
using System.IO;
using System.Linq;
using GlobaleDefinitionen;

namespace Implementationen.EDI
{
    /// <summary>
    /// Uploads the files of a folder that match <see cref="DateiExtension"/> to the target of the
    /// subclass's interface format, or to a given target.
    /// </summary>
    public abstract class VerzeichnisHochladerBasis : IVerzeichnisHochlader
    {
        protected readonly IVerzeichnisBasisOperationen _VerzeichnisBasisOperationen;
        protected readonly IDateiHochlader _DateiHochlader;
        protected readonly IEdemService _EdemService;
        protected string _EdemFormat;
        /// <summary>
        /// This is passed as the overwrite flag, so it stays false unless a subclass sets it, and
        /// files already on the server are then skipped.
        /// </summary>
        protected bool _DarfMehrfachHochgeladenWerden;
        protected ServerParameter _ServerParameter;
        protected string _Verzeichnis;

        protected VerzeichnisHochladerBasis()
            : this(new VerzeichnisBasisOperationen(), new DateiHochlader(), new EdemImplementation())
        {
        }

        protected VerzeichnisHochladerBasis(IVerzeichnisBasisOperationen verzeichnisBasisOperationen, IDateiHochlader dateiHochlader, IEdemService edemService)
        {
            _VerzeichnisBasisOperationen = verzeichnisBasisOperationen;
            _DateiHochlader = dateiHochlader;
            _EdemService = edemService;
            // The default pattern "*.*" matches every file.
            DateiExtension = "*.*";
            // This runs from the base constructor, so an override executes before the subclass
            // constructor body and cannot rely on fields that body sets.
            _SetzeEdemFormat();
        }

        public string DateiExtension { get; set; }

        protected abstract void _SetzeEdemFormat();

        /// <summary>
        /// Uploads to the first target of the interface format.
        /// </summary>
        public void LadeVerzeichnisHoch(ServerParameter serverParameter, string verzeichnis)
        {
            var edem = _EdemService.ErmittleFtpDatenFuer(serverParameter, _EdemFormat).FirstOrDefault();
            if (edem == null)
                throw new InvalidOperationException($"Für das Format {_EdemFormat} ist kein Ziel eingetragen.");
            LadeVerzeichnisHoch(serverParameter, verzeichnis, edem.edem_edem);
        }

        public void LadeVerzeichnisHoch(ServerParameter serverParameter, string verzeichnis, decimal exportNr)
        {
            _ServerParameter = serverParameter;
            _Verzeichnis = verzeichnis;
            _DateiHochlader.EdemEdem = exportNr;
            _KopiereDateienAufDenFtpserver();
        }

        protected virtual void _KopiereDateienAufDenFtpserver()
        {
            // A missing folder is a silent no-op, and nothing is logged.
            if (!_VerzeichnisBasisOperationen.ExistiertDasVerzeichnis(_Verzeichnis))
                return;
            var optionen = new EnumerationOptions { MatchCasing = MatchCasing.CaseInsensitive };
            // For example, "*.CSV, *.LOG" splits into two trimmed patterns matched
            // case-insensitively. A file matching both is uploaded only once thanks to Distinct,
            // and an empty entry from a trailing comma is dropped.
            var dateien = DateiExtension.Split(',').Select(x => x.Trim()).Where(x => x.Length > 0)
                .SelectMany(x => Directory.GetFiles(_Verzeichnis, x, optionen)).Distinct().OrderBy(x => x);
            foreach (var datei in dateien)
            {
                _DateiHochlader.LadeDateiHoch(_ServerParameter, datei, _DarfMehrfachHochgeladenWerden);
                // DateiHochlader clears Fehler on each upload, so with it this logs only the
                // current file's problems.
                foreach (var fehler in _DateiHochlader.Fehler)
                    _SchreibeFehler(fehler.Fehlermeldung);
            }
        }

        private void _SchreibeFehler(string meldung)
        {
            ElvoNex.LogSchreiber.SchreibeLogEintrag(ElvoNex.LogLevel.Error, meldung, _ServerParameter.UserId, GetType().Name);
        }
    }
}

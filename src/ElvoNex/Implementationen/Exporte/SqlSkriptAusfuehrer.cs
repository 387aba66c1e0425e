/*
 * Runs the automatic SQL scripts of the current client, writes their results into transfer folders
 * and uploads those folders. Scripts are loaded by client and auto-run flag, then handed to the
 * script processor. The processor writes CSV files into a folder named SqlSkriptExport plus a
 * number under the transfer path, and the directory uploader then sends that folder. When any
 * script carries an edem value, the scripts are grouped by it, and each group gets its own folder
 * and its own upload call. The uploader's file extension is set once before any upload, because
 * the same uploader instance serves all groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;
using Implementationen;
using JetBrains.Annotations;

namespace ElvoNex.Implementationen.Exporte
{
    [UsedImplicitly]
    public class SqlSkriptAusfuehrer : ISqlSkriptAusfuehrer
    {
        /// <summary>
        /// Prefix of every export subfolder; the group number is appended directly, so group 12
        /// uses "SqlSkriptExport12".
        /// </summary>
        private const string _SqlSkriptExportOrdnerName = "SqlSkriptExport";
        private readonly ISqlSkriptVerarbeiter _SkriptVerarbeiter;
        private readonly ISqlSkriptVerzeichnisHochlader _VerzeichnisHochlader;
        private readonly ITransferPfadErmittlerBasis _TransferpfadErmittler;
        private readonly IScriService _ScriService;
        private readonly IVerzeichnisBasisOperationen _VerzeichnisBasisOperationen;

        /// <summary>
        /// The parameterless constructor builds the default implementations; the other constructor
        /// lets callers pass their own services.
        /// </summary>
        public SqlSkriptAusfuehrer() : this(new ScriImplementation(),new SqlSkriptVerarbeiter(),new SqlSkriptVerzeichnisHochlader(),new TransferPfadErmittlerBasis(), new VerzeichnisBasisOperationen())
        {
        }

        public SqlSkriptAusfuehrer(IScriService scriService,ISqlSkriptVerarbeiter skriptVerarbeiter, ISqlSkriptVerzeichnisHochlader verzeichnisHochlader, ITransferPfadErmittlerBasis transferPfadErmittler, IVerzeichnisBasisOperationen verzeichnisBasisOperationen)
        {
            _ScriService = scriService;
            _SkriptVerarbeiter = skriptVerarbeiter;
            _VerzeichnisHochlader = verzeichnisHochlader;
            _TransferpfadErmittler = transferPfadErmittler;
            _VerzeichnisBasisOperationen = verzeichnisBasisOperationen;
        }

        /// <summary>
        /// Returns an empty string on success, or a fixed error text after logging any exception
        /// from the export.
        /// </summary>
        public string Starte(ServerParameter parameter)
        {
            try
            {
                return _StarteSqlSkriptExport(parameter);
            }
            catch (Exception ausnahme)
            {
                LogSchreiber.SchreibeException(ausnahme, parameter.UserId, "IPOS");
                return "Fehler beim SqlSkript-Export!";
            }
        }

        private string _StarteSqlSkriptExport(ServerParameter parameter)
        {
            var skriptListe = _HoleSkripteZumAusfuehren(parameter);
            var transferpfad = _TransferpfadErmittler.ErmittleTransferPfad(parameter);
            _SetzeVerzeichnisHochladerExtension();

            // Also true for an empty list, so with no scripts the folder SqlSkriptExport0 is still
            // created and uploaded.
            if (skriptListe.All(x => x.scri_edem_edem == null))
            {
                transferpfad = _ErzeugeTransferOrdner(transferpfad, 0);
                _FuehreSkripteAus(parameter, skriptListe, transferpfad);
                _RufeVerzeichnisHochladerAuf(parameter, transferpfad);
                return string.Empty;
            }

            // A null key becomes its own group. Null and 0 both map to folder number 0, so those
            // two groups write into the same folder and upload it separately.
            var skriptsNachEdem = skriptListe.GroupBy(x => x.scri_edem_edem).Select(x => new { Edem = x.Key, Scris = x.ToList() });

            foreach (var skriptNachEdem in skriptsNachEdem)
            {
                // The decimal edem is truncated by the int cast, so 5.7 gives folder
                // SqlSkriptExport5. The edem value passed to the uploader keeps its fraction.
                var transferpfadMitZusatzOrdner = _ErzeugeTransferOrdner(transferpfad, skriptNachEdem.Edem == null ? 0 : (int)(skriptNachEdem.Edem.Value));
                _FuehreSkripteAus(parameter, skriptNachEdem.Scris, transferpfadMitZusatzOrdner);
                // The overload with edem is used only for non-zero keys; null and 0 take the plain
                // upload.
                if (skriptNachEdem.Edem != null && skriptNachEdem.Edem.Value != 0) _RufeVerzeichnisHochladerAuf(parameter, transferpfadMitZusatzOrdner, skriptNachEdem.Edem.Value);
                else _RufeVerzeichnisHochladerAuf(parameter, transferpfadMitZusatzOrdner);
            }
            return string.Empty;
        }

        /// <summary>
        /// Reassigning the parameter does not change the caller's base path, so each group's folder
        /// is a sibling under the same transfer path rather than nested in the previous one.
        /// </summary>
        private string _ErzeugeTransferOrdner(string transferpfad, int edemEdem)
        {
            transferpfad = _VerzeichnisBasisOperationen.Combine(transferpfad, $"{_SqlSkriptExportOrdnerName}{edemEdem}");
            if (!_VerzeichnisBasisOperationen.ExistiertDasVerzeichnis(transferpfad))
            {
                _VerzeichnisBasisOperationen.ErstelleVerzeichnis(transferpfad);
            }
            return transferpfad;
        }

        private System.Collections.ObjectModel.ObservableCollection<Scri> _HoleSkripteZumAusfuehren(ServerParameter parameter)
        {
            return _ScriService.HoleAlleFuerFilter(parameter,_Filterkriterien(parameter.Mandant));
        }

        /// <summary>
        /// Both criteria are combined with AND: same client number and the auto-script flag set to
        /// true.
        /// </summary>
        private static List<Filterkriterium> _Filterkriterien(byte mandant)
        {
            return
                new List<Filterkriterium>
                    {
                        Filterkriterium.FilterkriteriumFuer<Scri>(
                            Filtertyp.Und,
                            Operator.Gleich,
                            s => s.scri_mandant,
                            mandant),
                        Filterkriterium.FilterkriteriumFuer<Scri>(
                            Filtertyp.Und,
                            Operator.Gleich,
                            s => s.scri_autoscript,
                            true)
                    };
        }

        private void _FuehreSkripteAus(ServerParameter parameter, IList<Scri> skriptListeZumAusfuehren, string transferpfad)
        {
            _SkriptVerarbeiter.Verarbeite(parameter, skriptListeZumAusfuehren, transferpfad);
        }

        private void _SetzeVerzeichnisHochladerExtension()
        {
            // Must be set before any LadeVerzeichnisHoch call.
            _VerzeichnisHochlader.DateiExtension = "*.CSV, *.LOG";
        }

        private void _RufeVerzeichnisHochladerAuf(ServerParameter parameter, string transferpfad)
        {
            _VerzeichnisHochlader.LadeVerzeichnisHoch(parameter, transferpfad);
        }

        private void _RufeVerzeichnisHochladerAuf(ServerParameter parameter, string transferpfad, decimal edemEdem)
        {
            _VerzeichnisHochlader.LadeVerzeichnisHoch(parameter, transferpfad, edemEdem);
        }
    }
}

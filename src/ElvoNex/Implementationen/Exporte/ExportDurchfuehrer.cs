/*
 * Runs all active exports. The non-generic ExportDurchfuehrer reads the transfer path, loads the
 * active Exli rows and, for each row, gets its start values, asks the AusfuehrungsPruefer whether
 * to run, and hands the work to the IExportDurchfuehrer the factory maps to the export type. The
 * generic ExportDurchfuehrer<T> is the plain form of that handler: it resolves the
 * IExportdatenErsteller<T> for the type and calls it. Failures of one export are logged and do not
 * stop the others. Erstelle returns an empty string on success and otherwise a message.
 */
using System;
using System.Collections.Generic;
using ElvoNex.Datenzugriff;
using ElvoNex.Implementationen.Edifact;
using GlobaleDefinitionen;
using Implementationen;

namespace ElvoNex.Implementationen.Exporte
{
    public class ExportDurchfuehrer<T> : IExportDurchfuehrer
    {
        /// <summary>
        /// Protected so that subclasses can resolve their own type-specific helpers from the same
        /// factory.
        /// </summary>
        protected IFabrik _ExportFabrik;

        public ExportDurchfuehrer() : this(new ExportFabrik())
        {
        }

        public ExportDurchfuehrer(IFabrik exportFabrik)
        {
            _ExportFabrik = exportFabrik;
        }

        public virtual void ErstelleFuer(ServerParameter parameter, Exli export, string transferpfad, Exlo startwerte)
        {
            // The export type string is the factory key.
            var exportErsteller = this._ExportFabrik.Erzeuge<IExportdatenErsteller<T>>(export.exli_exporttyp);
            exportErsteller.ErstelleFuer(parameter, export, startwerte);
        }
    }

    public class ExportDurchfuehrer
    {
        private readonly IOptiService _OptiService;
        private readonly IExliService _ExliService;
        private readonly IFabrik _ExportFabrik;
        private readonly IExloService _ExloService;
        private readonly IAusfuehrungsPruefer _AusfuehrungsPruefer;

        public ExportDurchfuehrer() :
            this(
                new OptiImplementation(),
                new ExliImplementation(), 
                new ExportFabrik(),
                new ExloImplementation(),
                new AusfuehrungsPruefer()
                ) 
        {
        }

        public ExportDurchfuehrer(
            IOptiService optiService, 
            IExliService exliService, 
            IFabrik exportFabrik, 
            IExloService exloService, 
            IAusfuehrungsPruefer ausfuehrungsPruefer)
        {
            _OptiService = optiService;
            _ExliService = exliService;
            _ExportFabrik = exportFabrik;
            _ExloService = exloService;
            _AusfuehrungsPruefer = ausfuehrungsPruefer;
        }

        public string Erstelle(ServerParameter parameter)
        {
            var transferpfad = _ErmittleTransferpfad(parameter);
            // Without a path, nothing is exported or logged and only the message is returned.
            if (string.IsNullOrEmpty(transferpfad))
            {
                return "Der Transferpfad konnte nicht ermittelt werden.";
            }

            try
            {
                var exportliste = _ExliService.HoleAlleFuerFilter(parameter, _ErstelleExliFilter());
                // Each export runs inside its own try in _ErstelleFuer, so one failure does not
                // stop the loop.
                foreach (var export in exportliste)
                {
                    _ErstelleFuer(parameter, export, transferpfad);
                }
            }
            catch (Exception e)
            {
                // This is reached mainly when loading or enumerating the list fails, because
                // per-export errors are caught further down.
                LogSchreiber.SchreibeLogEintrag(LogLevel.Error, "Fehler in ExportDurchfuehrer: " + e.Message, 
                    parameter.UserId, "Exporte", e);
                return "Fehler in ExportDurchfuehrer: " + e.Message;
            }

            // An empty string means success to the caller.
            return string.Empty;
        }
        
        private IList<Filterkriterium> _ErstelleExliFilter()
        {
            return new List<Filterkriterium>
            {
                new Filterkriterium
                {
                    // Only rows with exli_aktiv equal to 1 are selected.
                    Filtertyp = Filtertyp.Datenbank,
                    Operator = Operator.Gleich,
                    Tabellenfeld = "exli_aktiv",
                    Wert = 1
                }
            };
        }

        private void _ErstelleFuer(ServerParameter parameter, Exli export, string transferpfad)
        {
            try
            {
                var exportStartwerte = _ErmittleExportStartwerte(parameter, export);
                // A skipped export is logged at Information level under the source "IPOS".
                if (!_SollExportErstelltWerden(export, exportStartwerte))
                {
                    LogSchreiber.SchreibeLogEintrag(LogLevel.Information, "Kein Export erforderlich...", 
                        parameter.UserId, "IPOS", null);
                    return;
                }

                var exportDurchfuehrer = _ExportFabrik.Erzeuge<IExportDurchfuehrer>(export.exli_exporttyp);
                exportDurchfuehrer.ErstelleFuer(parameter, export, transferpfad, exportStartwerte);
            }
            catch (Exception e)
            {
                // The message names the export group so the failing export can be found in the
                // log.
                LogSchreiber.SchreibeLogEintrag(LogLevel.Error, "Fehler in ExportDurchfuehrer: " + export.exli_exportgruppe + " - " + e.Message, 
                    parameter.UserId, "Exporte", e);
            }
        }

        private Exlo _ErmittleExportStartwerte(ServerParameter parameter, Exli export)
        {
            // Start values are looked up by both export type and export group.
            return _ExloService.ErmittleExportStartwerte(parameter, export.exli_exporttyp, export.exli_exportgruppe);
        }

        private bool _SollExportErstelltWerden(Exli export, Exlo exportStartwerte)
        {
            // The decision uses only the last send date and file number from the start values.
            return _AusfuehrungsPruefer.SollExportErstelltWerden(
                export,
                exportStartwerte.exlo_sendedatum,
                exportStartwerte.exlo_dateinr);
        }

        private string _ErmittleTransferpfad(ServerParameter parameter)
        {
            // The empty default triggers the early return in Erstelle.
            return _OptiService.HoleStringWertMitDefault(parameter, OptiParameter.Allg_Transferpfad, string.Empty);
        }
    }
}

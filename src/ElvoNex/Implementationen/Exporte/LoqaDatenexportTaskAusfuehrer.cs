/*
 * Runs the Loqa export as a scheduled task: it passes the task's last run time to the service
 * caller, logs any returned errors and records the outcome in ExportErfolgreich, which is set to
 * false after any exception.
 */
using System;
using System.Linq;
using ElvoNex.Implementationen.Exporte.Loqa;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte
{
    public class LoqaDatenexportTaskAusfuehrer : ITaskAusfuehrer
    {
        protected ILoqaServiceAufrufer _LoqaServiceAufrufer;
        private bool _ExportErfolgreich;

        public LoqaDatenexportTaskAusfuehrer() : this(new LoqaServiceAufrufer())
        {
        }

        public LoqaDatenexportTaskAusfuehrer(ILoqaServiceAufrufer loqaServiceAufrufer)
        {
            _LoqaServiceAufrufer = loqaServiceAufrufer;
        }

        public bool ExportErfolgreich => _ExportErfolgreich;

        public void FuehreAus(Task task, ServerParameter parameter)
        {
            // Resolved before the try so that the catch can still log with it when parameter is
            // null.
            string userId = parameter != null ? parameter.UserId : string.Empty;
            try
            {
                LogSchreiber.SchreibeLogEintrag(LogLevel.Debug,"Der LoqaDatenexportTaskAusfuehrer wird gestartet.",userId,"LoqaDatenexportTaskAusfuehrer");

                FehlerObjekt fehlerObjekt = _LoqaServiceAufrufer.RufeDatenexportAuf(parameter, task.task_letzteausfuehrung);
                if (fehlerObjekt != null && fehlerObjekt.HatFehler())
                {
                    LogSchreiber.SchreibeLogEintrag(LogLevel.Error, fehlerObjekt.Anzeigetext(), userId, "LoqaDatenexportTaskAusfuehrer");
                }

                // Success means no errors, or only errors numbered KeineDatenExportiert, so a run
                // that merely found nothing to export still counts as successful; a null result
                // counts as failure.
                _ExportErfolgreich = fehlerObjekt != null && (!fehlerObjekt.HatFehler() || fehlerObjekt.Fehlermeldungen.All(f => f.Fehlernummer == FehlerNummer.KeineDatenExportiert));
                LogSchreiber.SchreibeLogEintrag(LogLevel.Debug, "Der LoqaDatenexportTaskAusfuehrer wird beendet.", userId, "LoqaDatenexportTaskAusfuehrer");
            }
            catch (Exception ausnahme)
            {
                _ExportErfolgreich = false;
                LogSchreiber.SchreibeLogEintrag(LogLevel.Error, "Der LoqaDatenexportTaskAusfuehrer wird abgebrochen.", userId, "LoqaDatenexportTaskAusfuehrer", ausnahme);
            }
        }
    }
}

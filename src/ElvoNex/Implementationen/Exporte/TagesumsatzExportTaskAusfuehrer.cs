/*
 * Runs the daily-sales export as a task. The default constructor wires in the real
 * TagesumsatzExportierer, and FuehreAus logs a start entry, hands the task's last execution time
 * to the exporter, then logs the outcome. Any non-empty string the exporter returns, including its
 * no-data message, is written at Error level before the closing Info entry.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte
{
    /// <summary>
    ///     Führt den Tagesumsatz-Export als Task aus.
    /// </summary>
    public class TagesumsatzExportTaskAusfuehrer : ITaskAusfuehrer
    {
        private readonly ITagesumsatzExportierer _Exportierer;

        public TagesumsatzExportTaskAusfuehrer() : this(new TagesumsatzExportierer())
        {
        }

        public bool ExportErfolgreich
        {
            get { return true; }
        }

        public TagesumsatzExportTaskAusfuehrer(ITagesumsatzExportierer exportierer)
        {
            _Exportierer = exportierer;
        }

        public void FuehreAus(Task task, ServerParameter parameter)
        {
            LogSchreiber.SchreibeLogEintrag(LogLevel.Info, "Der TagesumsatzExport wird gestartet.", parameter.UserId,
                "TagesumsatzExportTaskAusfuehrer", null);
            // In the exporter, task_letzteausfuehrung decides whether old sales rows are deleted
            // on this run.
            var fehler = _Exportierer.Exportiere(parameter, task.task_letzteausfuehrung);
            _SchreibeLogeintrag(fehler, parameter);
        }

        private void _SchreibeLogeintrag(string fehler, ServerParameter parameter)
        {
            if (!string.IsNullOrEmpty(fehler))
            {
                LogSchreiber.SchreibeLogEintrag(LogLevel.Error, fehler, parameter.UserId,
                    "TagesumsatzExportTaskAusfuehrer", null);
            }

            LogSchreiber.SchreibeLogEintrag(LogLevel.Info, "Der TagesumsatzExport wurde beendet.", parameter.UserId,
                "TagesumsatzExportTaskAusfuehrer", null);
        }
    }
}

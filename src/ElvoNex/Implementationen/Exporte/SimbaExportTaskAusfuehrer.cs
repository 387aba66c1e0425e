/*
 * Wraps the export for the task runner. It logs a start entry and runs the exporter. If the
 * exporter returns non-empty text, that text is logged as an error. It then logs an end entry.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte
{
    /// <summary>
    /// Runs the till accounting export as a task; errors are only logged.
    /// </summary>
    public class SimbaExportTaskAusfuehrer : ITaskAusfuehrer
    {
        /// <summary>
        /// The parameterless constructor uses SimbaExportierer; the other constructor injects a
        /// replacement.
        /// </summary>
        private readonly ISimbaExportierer _Exportierer;

        public SimbaExportTaskAusfuehrer() : this(new SimbaExportierer())
        {
        }

        public SimbaExportTaskAusfuehrer(ISimbaExportierer exportierer)
        {
            _Exportierer = exportierer;
        }

        public void FuehreAus(Task task, ServerParameter parameter)
        {
            LogSchreiber.SchreibeLogEintrag(LogLevel.Info, "Der SimbaExport wird gestartet.", parameter.UserId, nameof(SimbaExportTaskAusfuehrer));
            var fehler = _Exportierer.Exportiere(parameter);
            // An exception thrown by Exportiere is not caught here, so the end entry is then not
            // written.
            if (!string.IsNullOrEmpty(fehler))
                LogSchreiber.SchreibeLogEintrag(LogLevel.Error, fehler, parameter.UserId, nameof(SimbaExportTaskAusfuehrer));
            LogSchreiber.SchreibeLogEintrag(LogLevel.Info, "Der SimbaExport wurde beendet.", parameter.UserId, nameof(SimbaExportTaskAusfuehrer));
        }
    }
}

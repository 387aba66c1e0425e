/*
 * Scheduled-task entry for the SEAK export. It logs the start, runs the exporter with the task's
 * last execution time, logs any returned error text at error level, and always ends with a
 * completion entry.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte
{
    public class SeakExportTaskAusfuehrer : ITaskAusfuehrer
    {
        private readonly ISeakExportierer _Exportierer;
        
        public SeakExportTaskAusfuehrer()
            : this(new SeakExportierer())
        {
            #region Codezeilen
            #endregion Codezeilen
        }

        public bool ExportErfolgreich => true;

        public SeakExportTaskAusfuehrer(ISeakExportierer exportierer)
        {
            #region Codezeilen
            _Exportierer = exportierer;
            #endregion Codezeilen
        }

        #region Implementation of ITaskAusfuehrer
        public void FuehreAus(Task task, ServerParameter parameter)
        {
            LogSchreiber.SchreibeLogEintrag(LogLevel.Info, "Der SeakExport wird gestartet.", parameter.UserId, nameof(SeakExportTaskAusfuehrer));
            // The task's last execution time is passed as the export date, so each run covers data
            // from that point on.
            string fehler = _Exportierer.Exportiere(parameter, task.task_letzteausfuehrung);
            _SchreibeLogeintrag(fehler, parameter);
        }
        #endregion Implementation of ITaskAusfuehrer

        private void _SchreibeLogeintrag(string fehler, ServerParameter parameter)
        {
            #region Codezeilen
            // A null or empty string means the exporter reported no error; only non-empty text
            // becomes an error entry.
            if (!string.IsNullOrEmpty(fehler))
            {
                LogSchreiber.SchreibeLogEintrag(LogLevel.Error, fehler, parameter.UserId, nameof(SeakExportTaskAusfuehrer));
            }
            LogSchreiber.SchreibeLogEintrag(LogLevel.Info, $"Der SeakExport wurde beendet.", parameter.UserId, nameof(SeakExportTaskAusfuehrer));
            #endregion Codezeilen
        }
    }    
}

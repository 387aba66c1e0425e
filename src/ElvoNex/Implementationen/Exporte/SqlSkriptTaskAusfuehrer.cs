/*
 * Adapts the SQL script export to the task interface. It logs the start, runs the executor and
 * logs any non-empty result text as an error. It then always logs the end.
 */
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;
using JetBrains.Annotations;

namespace ElvoNex.Implementationen.Exporte
{
    [UsedImplicitly]
    public class SqlSkriptTaskAusfuehrer : ITaskAusfuehrer
    {
        private readonly ISqlSkriptAusfuehrer _Ausfuehrer;

        public SqlSkriptTaskAusfuehrer() : this(new SqlSkriptAusfuehrer())
        {
        }

        public SqlSkriptTaskAusfuehrer(ISqlSkriptAusfuehrer ausfuehrer)
        {
            _Ausfuehrer = ausfuehrer;
        }

        /// <summary>
        /// Constant true, whatever Starte returned. A failure shows only as the ERROR log entry.
        /// </summary>
        public bool ExportErfolgreich => true;

        public void FuehreAus(Task task, ServerParameter parameter)
        {
            LogSchreiber.SchreibeLogEintrag(LogLevel.INFO,"Die SqlSkriptausführung wird gestartet.",parameter.UserId, "SqlSkriptTaskAusfuehrer");
            var ergebnisMeldung = _Ausfuehrer.Starte(parameter);
            _SchreibeLogeintrag(ergebnisMeldung,parameter);
        }

        /// <summary>
        /// An empty or null text means success, so only a non-empty text is logged as an error.
        /// </summary>
        private void _SchreibeLogeintrag(string fehler,ServerParameter parameter)
        {
            if (!string.IsNullOrEmpty(fehler)) LogSchreiber.SchreibeLogEintrag(LogLevel.ERROR, fehler, parameter.UserId, "SqlSkriptTaskAusfuehrer");
            LogSchreiber.SchreibeLogEintrag(LogLevel.INFO,"Die SqlSkriptausführung wurde beendet.",parameter.UserId, "SqlSkriptTaskAusfuehrer");
        }
    }
}

/*
 * Runs the ZukunftPreise export as a scheduled task. It logs the start, passes the task's last run
 * time to the exporter, then logs any returned error text before the end entry. The exporter
 * reports failures as text, so this class only logs them.
 */
using GlobaleDefinitionen;


namespace ElvoNex.Implementationen.Exporte
{
  public class ZukunftPreiseTaskAusfuehrer 
    : ITaskAusfuehrer
  {
    private readonly IZukunftPreiseExportierer _Exportierer;

    public bool ExportErfolgreich => true;


    public ZukunftPreiseTaskAusfuehrer()
      : this(new ZukunftPreiseExportierer())
    {
    }

    public ZukunftPreiseTaskAusfuehrer(IZukunftPreiseExportierer exportierer)
    {
      _Exportierer = exportierer;
    }

    public void FuehreAus(Task task, ServerParameter parameter)
    {
      LogSchreiber.SchreibeLogEintrag(LogLevel.Info,
                                      "Der ZukunftPreiseExport wird gestartet.",
                                      parameter.UserId,
                                      "ZukunftPreiseTaskAusfuehrer");

      // task_letzteausfuehrung may be null; the exporter then falls back to the previous day.
      string fehler = _Exportierer.Exportiere(parameter, task.task_letzteausfuehrung);

      _SchreibeLogeintrag(fehler, parameter);
    }

    private void _SchreibeLogeintrag(string fehler, ServerParameter parameter)
    {
      // An empty string means success. Only non-empty text is logged as an error, and the end
      // entry is written in both cases.
      if (!string.IsNullOrEmpty(fehler))
      {
        LogSchreiber.SchreibeLogEintrag(LogLevel.Error,
                                        fehler,
                                        parameter.UserId,
                                        "ZukunftPreiseTaskAusfuehrer");
      }

      LogSchreiber.SchreibeLogEintrag(LogLevel.Info,
                                      "Der ZukunftPreiseExport wurde beendet.",
                                      parameter.UserId,
                                      "ZukunftPreiseTaskAusfuehrer");
    }
  }
}

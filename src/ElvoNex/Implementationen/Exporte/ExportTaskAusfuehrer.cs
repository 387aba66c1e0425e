/*
 * Runs the export as a task. It logs the start, lets a new ExportDurchfuehrer build the exports,
 * and then logs any returned error text followed by the end entry. ExportErfolgreich returns true.
 */
using ElvoNex;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte
{
	public class ExportTaskAusfuehrer : ITaskAusfuehrer
	{
		public bool ExportErfolgreich
		{
			get { return true; }
		}

		public void FuehreAus(Task task, ServerParameter parameter)
		{
			LogSchreiber.SchreibeLogEintrag(LogLevel.Information, "Der ExportDurchfuehrer wird gestartet.", parameter.UserId, "ExportTaskAusfuehrer");
			ExportDurchfuehrer exportDurchfuehrer = new ExportDurchfuehrer();
			string fehler = exportDurchfuehrer.Erstelle(parameter);
			_SchreibeLogeintrag(fehler, parameter);
		}

		private void _SchreibeLogeintrag(string fehler, ServerParameter parameter)
		{
			// Erstelle reports a failure as non-empty text, so null or empty means there is
			// nothing to log as an error. The end entry is written in both cases.
			if (!string.IsNullOrEmpty(fehler))
			{
				LogSchreiber.SchreibeLogEintrag(LogLevel.Error, fehler, parameter.UserId, "ExportTaskAusfuehrer");
			}
			LogSchreiber.SchreibeLogEintrag(LogLevel.Information, "Der ExportDurchfuehrer wurde beendet.", parameter.UserId, "ExportTaskAusfuehrer");
		}
	}
}

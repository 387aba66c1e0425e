/*
 * Runs the image upload as a scheduled task by handing task and server parameters to an
 * IBilderExportierer, by default the FTP exporter, and logging start, any errors joined with
 * semicolons, and end.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen
{
    public class NeueBilderHochladenTaskAusfuehrer : ITaskAusfuehrer
    {
        private readonly IBilderExportierer _BilderExportierer;

        public NeueBilderHochladenTaskAusfuehrer() : this(new BilderFtpExportierer())
        {
        }

        public NeueBilderHochladenTaskAusfuehrer(IBilderExportierer bilderExportierer)
        {
            _BilderExportierer = bilderExportierer;
        }

        public void FuehreAus(Task task, ServerParameter serverParameter)
        {
            LogSchreiber.SchreibeLogEintrag(LogLevel.Debug, "Der NeueBilderHochladenExport wird gestartet.", serverParameter.UserId, nameof(NeueBilderHochladenTaskAusfuehrer));

            IFehlerObjekt fehlerObjekt = _BilderExportierer.Exportiere(serverParameter, task);

            _SchreibeLogeintrag(fehlerObjekt, serverParameter);
        }

        private void _SchreibeLogeintrag(IFehlerObjekt fehlerObjekt, ServerParameter parameter)
        {
            if (fehlerObjekt.HatFehler())
            {
                LogSchreiber.SchreibeLogEintrag(LogLevel.Error, string.Join(";", fehlerObjekt.Fehlermeldungen), parameter.UserId, nameof(NeueBilderHochladenTaskAusfuehrer));
            }

            LogSchreiber.SchreibeLogEintrag(LogLevel.Debug, "Der NeueBilderHochladenExport wurde beendet.", parameter.UserId, nameof(NeueBilderHochladenTaskAusfuehrer));
        }

        /// <summary>
        /// Reports success unconditionally; upload errors show up only in the log.
        /// </summary>
        public bool ExportErfolgreich => true;
    }
}

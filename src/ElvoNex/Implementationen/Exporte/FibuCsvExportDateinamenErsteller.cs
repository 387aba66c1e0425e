/*
 * Builds the full path of the accounting CSV export file: the configured transfer path, a FIBUEXP
 * subfolder and a name stamped with today's date. Any failure, including a missing transfer path
 * setting, is logged and yields an empty string instead of an exception, so callers have to check
 * for it.
 */
using System.IO;
using GlobaleDefinitionen;
using Implementationen;

namespace ElvoNex.Implementationen.Exporte
{
    public class FibuCsvExportDateinamenErsteller : IFibuCsvExportDateinamenErsteller
    {
        #region Felder

        private readonly IOptiService _OptiService;

        /// <summary>
        /// {0} receives the date as yyyyMMdd, giving FibuExport followed by eight digits and .csv.
        /// </summary>
        private readonly string _Format; // Format bestaend[0] = FibuExport + Datum + .csv

        #endregion Felder

        #region Konstruktoren

        public FibuCsvExportDateinamenErsteller() : this(new OptiImplementation())
        {
        }

        public FibuCsvExportDateinamenErsteller(IOptiService optiService)
        {
            _OptiService = optiService;

            _Format = "FibuExport{0}.csv";
        }

        #endregion Konstruktoren

        #region Public Methoden

        public string Erstelle(ServerParameter parameter)
        {
            try
            {
                return _Erstelle(parameter);
            }
            catch (System.Exception ex)
            {
                LogSchreiber.SchreibeException(LogLevel.Error, ex, parameter.UserId, "FibuCsvExportDateinamenErsteller");
                // An empty string is the only failure signal the caller gets.
                return string.Empty;
            }
        }

        #endregion Public Methoden

        #region Private Methoden

        private string _Erstelle(ServerParameter parameter)
        {
            string transferPfad = _ErmittleDenExportPfad(parameter);

            string dateiname = _ErstelleDateiname();

            return Path.Combine(transferPfad, dateiname);
        }

        /// <summary>
        /// The name carries only the day, so two exports on the same day get the same file name.
        /// </summary>
        private string _ErstelleDateiname()
        {
            // ReSharper disable once RedundantStringFormatCall
            return string.Format(_Format, DatumsBereitsteller.Jetzt().ToString("yyyyMMdd"));
        }

        private string _ErmittleDenExportPfad(ServerParameter parameter)
        {
            string transferpfad = _OptiService.HoleStringWertMitDefault(parameter, OptiParameter.Allg_Transferpfad, string.Empty);
            // An empty or unset option throws InvalidDataException, which Erstelle catches and
            // logs.
            if (string.IsNullOrEmpty(transferpfad))
            {
                throw new InvalidDataException("Der Transferpfad konnte nicht ermittelt werden.");
            }

            return Path.Combine(transferpfad, "FIBUEXP");
        }

        #endregion Private Methoden
    }
}

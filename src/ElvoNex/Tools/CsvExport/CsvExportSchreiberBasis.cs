/*
 * The call order is fixed. BereiteCsvExportVor sets the target, creates its folder and deletes any
 * old temp file. SchreibeCsvZeile converts each record with _CsvWandler, formats it with
 * _SatzErsteller and appends it to the temp file. VerschiebeCsvExport then replaces the target
 * with the temp file. The paths are instance state, so an instance serves one export at a time and
 * preparation must come first.
 */
using System.IO;
using System.Text;
using ElvoNex.Implementationen.Exporte;
using Implementationen;

namespace ElvoNex.Tools.CsvExport
{
    /// <summary>
    /// Writes converted rows line by line into a temporary file beside the export file; only
    /// <see cref="VerschiebeCsvExport"/> moves it to the export name, so a broken run leaves no
    /// export file behind.
    /// </summary>
    public abstract class CsvExportSchreiberBasis<TQuelle, TZiel> : ICsvExportSchreiber<TQuelle>
    {
        private readonly ICsvWandler<TQuelle, TZiel> _CsvWandler;
        private readonly ICsvExportSatzErsteller<TZiel> _SatzErsteller;
        private readonly IVerzeichnisBasisOperationen _VerzeichnisBasisOperationen;
        protected readonly IDateiSchreiber _DateiSchreiber;
        /// <summary>
        /// UTF-8 until SetzeEncoding is called; a change applies to the lines written after it.
        /// </summary>
        private Encoding _Encoding = Encoding.UTF8;
        private string _Exportdatei;
        /// <summary>
        /// The export path plus ".tmp", so "a.csv" becomes "a.csv.tmp"; it is protected so
        /// subclasses can write there too.
        /// </summary>
        protected string _TempExportdatei;

        protected CsvExportSchreiberBasis(ICsvWandler<TQuelle, TZiel> csvWandler, ICsvExportSatzErsteller<TZiel> satzErsteller)
            : this(csvWandler, satzErsteller, new VerzeichnisBasisOperationen(), new DateiBasisOperationen(), new DateiSchreiber(), new DateiZipper())
        {
        }

        protected CsvExportSchreiberBasis(ICsvWandler<TQuelle, TZiel> csvWandler, ICsvExportSatzErsteller<TZiel> satzErsteller,
            IVerzeichnisBasisOperationen verzeichnisBasisOperationen, IDateiBasisOperationen dateiBasisOperationen, IDateiSchreiber dateiSchreiber, IDateiZipper dateiZipper)
        {
            _CsvWandler = csvWandler;
            _SatzErsteller = satzErsteller;
            _VerzeichnisBasisOperationen = verzeichnisBasisOperationen;
            _DateiSchreiber = dateiSchreiber;
        }

        public void SetzeEncoding(Encoding encoding)
        {
            _Encoding = encoding;
        }

        public void BereiteCsvExportVor(string exportdatei)
        {
            _Exportdatei = exportdatei;
            _TempExportdatei = exportdatei + ".tmp";
            // The folder is created before the first line is appended to the temp file.
            _VerzeichnisBasisOperationen.PruefeUndErstelleVerzeichnisse(_VerzeichnisBasisOperationen.BestimmeVerzeichnis(exportdatei));
            // File.Delete does nothing for a missing file; without this step, lines left by an
            // earlier broken run would be appended to.
            File.Delete(_TempExportdatei);
        }

        public void SchreibeCsvZeile(TQuelle datensatz)
        {
            // Each call appends exactly one line through _DateiSchreiber, converting first and
            // formatting second.
            _DateiSchreiber.Schreibe(new[] { _SatzErsteller.ErstelleZeileAus(_CsvWandler.Wandle(datensatz)) }, _TempExportdatei, _Encoding);
        }

        public void VerschiebeCsvExport()
        {
            // If no row was written there is no temp file, and the existing export file stays as
            // it is.
            if (File.Exists(_TempExportdatei))
                File.Move(_TempExportdatei, _Exportdatei, true);
        }
    }
}

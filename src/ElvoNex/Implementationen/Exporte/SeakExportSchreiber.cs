/*
 * Configures the generic CSV export writer for SEAK records, pairing the SEAK converter with
 * SeakExportSatzErsteller and fixing the encoding to UTF-8 in both injecting constructors. Its own
 * addition is SchreibeDateikopf, which writes a single quoted header line of twelve column names
 * to the base class's temporary export file. SeakExportMapper calls it right after
 * BereiteCsvExportVor and before any data line, so the header is the first line of the file.
 */
using System.Collections.Generic;
using System.Text;
using ElvoNex.Implementationen.Exporte.Abbildungen;
using ElvoNex.Tools.CsvExport;

namespace ElvoNex.Implementationen.Exporte
{
    public class SeakExportSchreiber : CsvExportSchreiberBasis<SeakExport, SeakExportCsv>, ISeakExportSchreiber
    {
        public SeakExportSchreiber()
            : this(new SeakExportCsvWandler(), new SeakExportSatzErsteller())
        {
            #region Codezeilen
            #endregion Codezeilen
        }

        public SeakExportSchreiber(ICsvWandler<SeakExport, SeakExportCsv> csvExportWandler, ICsvExportSatzErsteller<SeakExportCsv> csvExportSatzErsteller)
            : base(csvExportWandler, csvExportSatzErsteller)
        {
            #region Codezeilen
            SetzeEncoding(Encoding.UTF8);
            #endregion Codezeilen
        }

        public SeakExportSchreiber(ICsvWandler<SeakExport, SeakExportCsv> csvExportWandler, ICsvExportSatzErsteller<SeakExportCsv> csvExportSatzErsteller, global::Implementationen.IVerzeichnisBasisOperationen verzeichnisBasisOperationen, global::Implementationen.IDateiBasisOperationen dateiBasisOperationen, IDateiSchreiber dateiSchreiber, global::Implementationen.IDateiZipper dateiZipper)
            : base(csvExportWandler, csvExportSatzErsteller, verzeichnisBasisOperationen, dateiBasisOperationen, dateiSchreiber, dateiZipper)
        {
            #region Codezeilen
            SetzeEncoding(Encoding.UTF8);
            #endregion Codezeilen
        }

        public void SchreibeDateikopf()
        {
            #region Codezeilen
            List<string> dateikopf = _ErstelleDateikopfFuer();
            // Encoding is passed explicitly as UTF-8 here, the same as the encoding set for the
            // data lines.
            _DateiSchreiber.Schreibe(dateikopf, _TempExportdatei, Encoding.UTF8);
            #endregion
        }

        private List<string> _ErstelleDateikopfFuer()
        {
            #region Codezeilen
            // Twelve column names in the same order as the fields built by
            // SeakExportSatzErsteller.
            return new List<string>
            {
                "\"WWSDTM\";\"WWSUZ\";\"WWSZK1\";\"WWSZK2\";\"WWSZK3\";\"WWSZK4\";\"WWSZK5\";\"WWSBELID\";\"WWSVKID\";\"WWSFQUMS\";\"WWSFQROH\";\"WWSFQAAR\"",
            };
            #endregion
        }
    }
}

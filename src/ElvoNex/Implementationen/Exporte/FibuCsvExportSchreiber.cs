/*
 * Writes the accounting CSV export in UTF-8 on top of the shared CSV writer, adding a translated
 * header line and a date-based file name. ErstelleDateinamen sets ExportDateiname from the name
 * builder, and SchreibeDateikopf writes the header to the base class's temporary export file. The
 * 14 header captions follow the column order of FibuCsvExportSatzErsteller.
 */
using System.Collections.Generic;
using System.Text;
using ElvoNex.Implementationen.Exporte.Abbildungen;
using ElvoNex.Tools.CsvExport;
using GlobaleDefinitionen;
using ElvoNex.Resourcen;
using Implementationen;

namespace ElvoNex.Implementationen.Exporte
{
    public class FibuCsvExportSchreiber : CsvExportSchreiberBasis<FibuCsvExport, FibuCsvExport>, IFibuCsvExportSchreiber
    {
        #region Felder
        private readonly IFibuCsvExportDateinamenErsteller _FibuCsvExportDateinamenErsteller;
        private readonly IWinWaResourcenManager _ResourcenManager;
        #endregion Felder

        /// <summary>
        /// Null until ErstelleDateinamen runs, and empty when the name builder failed.
        /// </summary>
        public string ExportDateiname { get; private set; }

        #region Konstruktoren

        public FibuCsvExportSchreiber()
            : this(new FibuCsvExportCsvWandler(),
                   new FibuCsvExportSatzErsteller(),
                   new FibuCsvExportDateinamenErsteller())
        {
        }

        public FibuCsvExportSchreiber(ICsvWandler<FibuCsvExport, FibuCsvExport> csvExportWandler,
                                      ICsvExportSatzErsteller<FibuCsvExport> csvExportSatzErsteller,
                                      IFibuCsvExportDateinamenErsteller fibuCsvExportDateinamenErsteller)
            : base(csvExportWandler, csvExportSatzErsteller)

        {
            SetzeEncoding(Encoding.UTF8);
            _FibuCsvExportDateinamenErsteller = fibuCsvExportDateinamenErsteller;
            _ResourcenManager = new WinWaResourcenManager();
        }

        /// <summary>
        /// Takes the file, directory and zip helpers for the base class instead of letting it use
        /// its defaults.
        /// </summary>
        public FibuCsvExportSchreiber(ICsvWandler<FibuCsvExport, FibuCsvExport> csvExportWandler, 
                                      ICsvExportSatzErsteller<FibuCsvExport> csvExportSatzErsteller, 
                                      IVerzeichnisBasisOperationen verzeichnisBasisOperationen, 
                                      IDateiBasisOperationen dateiBasisOperationen, 
                                      IDateiSchreiber dateiSchreiber, 
                                      IDateiZipper dateiZipper) :
            base(csvExportWandler, csvExportSatzErsteller, verzeichnisBasisOperationen, dateiBasisOperationen, dateiSchreiber, dateiZipper)
        {
            SetzeEncoding(Encoding.UTF8);
            _ResourcenManager = new WinWaResourcenManager();
        }

        #endregion Konstruktoren

        #region Public Methoden

        public void ErstelleDateinamen(ServerParameter serverParameter)
        {
            ExportDateiname = _FibuCsvExportDateinamenErsteller.Erstelle(serverParameter);
        }

        public void SchreibeDateikopf(ServerParameter serverParameter)
        {
            // The culture is switched before any caption is read, so the header comes out in the
            // user's language.
            _ResourcenManager.SetzeKulturAusSprache(serverParameter.Sprache);
            var dateiKopf = _ErstelleDateikopfFuer();
            _DateiSchreiber.Schreibe(dateiKopf, _TempExportdatei, Encoding.UTF8);
        }
        #endregion Public Methoden

        #region private Methoden
        /// <summary>
        /// Three unused columns use the "Frei" caption and both date columns use "Datum"; a column
        /// added or moved here must be changed in the same place in FibuCsvExportSatzErsteller.
        /// </summary>
        private List<string> _ErstelleDateikopfFuer()
        {
            var felder = new List<string>
            {
                _ResourcenManager["UmsatzBrutto"],
                _ResourcenManager["Frei"],
                _ResourcenManager["KontoOhneDoppelpunkt"],
                _ResourcenManager["Datum"],
                _ResourcenManager["Frei"],
                _ResourcenManager["Datum"],
                _ResourcenManager["Gegenkonto"],
                _ResourcenManager["Kostenstelle"],
                _ResourcenManager["Frei"],
                $"{_ResourcenManager["Filiale"]}_{_ResourcenManager["Kasse"]}",
                _ResourcenManager["Buchungstext"],
                _ResourcenManager["MwstSatz"],
                _ResourcenManager["Mwst_Kurz"],
                _ResourcenManager["Waehrung"]
            };

            // All captions form one line, each in double quotes and separated by semicolons, for
            // example "A";"B";"C".
            return new List<string>
            {
                $"\"{string.Join("\";\"", felder)}\""
            };
        }

        #endregion private Methoden
    }
}

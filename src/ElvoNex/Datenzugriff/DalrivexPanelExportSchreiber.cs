/*
 * Writes a panel export in four steps that run in this order. BereiteCsvExportVor fixes the target
 * and temp paths, and SchreibeDateikopf writes the CSV header. SchreibeCsvZeile converts and
 * writes one row per call, and PackeUndVerschiebeCsvExport zips the temp file and deletes it. The
 * paths live in instance fields, so one instance serves one export at a time.
 */
using System.IO;
using System.Text;
using ElvoNex.Implementationen.Exporte;
using ElvoNex.Implementationen.Exporte.Implementationen.DalrivexPanel;
using FileHelpers;
using GlobaleDefinitionen;
using Implementationen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Writes the panel rows as CSV into a temporary file, then packs it into a zip beside the
    /// export name (same name, .zip).
    /// </summary>
    public class DalrivexPanelExportSchreiber : IDalrivexPanelExportSchreiber
    {
        private readonly IDalrivexPanelArtikelCsvWandler _Wandler;
        private readonly IDateiSchreiber _DateiSchreiber;
        private readonly IDateiZipper _DateiZipper;
        private readonly FileHelperEngine<DalrivexPanelArtikelCsv> _Engine = new FileHelperEngine<DalrivexPanelArtikelCsv>();
        private string _Datei;
        private string _TempDatei;

        public DalrivexPanelExportSchreiber()
            : this(new DalrivexPanelExportWandler(), new DateiSchreiber(), new DateiZipper())
        {
        }

        public DalrivexPanelExportSchreiber(IDalrivexPanelArtikelCsvWandler wandler, IDateiSchreiber dateiSchreiber, IDateiZipper dateiZipper)
        {
            _Wandler = wandler;
            _DateiSchreiber = dateiSchreiber;
            _DateiZipper = dateiZipper;
        }

        public void BereiteCsvExportVor(string datei)
        {
            _Datei = datei;
            // Example: the target "C:\exp\panel.csv" gives the temp file "C:\exp\temp\panel.csv"
            // and later the zip "C:\exp\panel.zip".
            _TempDatei = Path.Combine(Path.GetDirectoryName(datei), "temp", Path.GetFileName(datei));
            Directory.CreateDirectory(Path.GetDirectoryName(_TempDatei));
            // Removes a leftover temp file from an earlier run; File.Delete does nothing when the
            // file is missing.
            File.Delete(_TempDatei);
        }

        public void SchreibeDateikopf()
        {
            _DateiSchreiber.Schreibe(new[] { _Engine.GetFileHeader() }, _TempDatei, Encoding.UTF8);
        }

        public void SchreibeCsvZeile(DalrivexPanelDaten daten)
        {
            // WriteString ends the record with a line break; trimming it hands the writer a bare
            // line.
            _DateiSchreiber.Schreibe(new[] { _Engine.WriteString(_Wandler.Wandle(new[] { daten })).TrimEnd('\r', '\n') }, _TempDatei, Encoding.UTF8);
        }

        public void PackeUndVerschiebeCsvExport()
        {
            _DateiZipper.Zippe(_TempDatei, Path.ChangeExtension(_Datei, ".zip"));
            File.Delete(_TempDatei);
        }
    }
}

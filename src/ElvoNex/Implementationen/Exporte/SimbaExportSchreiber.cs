using System.Text;
using ElvoNex.Implementationen.Exporte.Abbildungen;
using ElvoNex.Tools.CsvExport;

namespace ElvoNex.Implementationen.Exporte
{
    /// <summary>
    /// Writes the till bookings through SimbaExportCsvWandler, one record per line.
    /// </summary>
    public class SimbaExportSchreiber : CsvExportSchreiberBasis<SimbaExport, SimbaExportCsv>
    {
        public SimbaExportSchreiber()
            : base(new SimbaExportCsvWandler(), new SimbaExportSatzErsteller())
        {
            SetzeEncoding(Encoding.UTF8);
        }
    }
}

/*
 * Feeds future price exports into the CSV base pipeline unchanged, since input and output type are
 * the same.
 */
using ElvoNex.Tools;
using ElvoNex.Implementationen.Exporte.Abbildungen;
using GlobaleDefinitionen;
using ElvoNex.Tools.CsvExport;

namespace ElvoNex.Implementationen.Exporte
{
	public class ZukunftPreiseExportCsvWandler : CsvWandlerBasis<ZukunftPreiseExport, ZukunftPreiseExport>
    {
		protected override ZukunftPreiseExport _Wandle(ZukunftPreiseExport export)
		{
			return export;
		}
	}
}

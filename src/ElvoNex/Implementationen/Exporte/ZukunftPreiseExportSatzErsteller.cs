/*
 * Formats one ZukunftPreise record as a semicolon-separated CSV line of eight fields in a fixed
 * order. A null record is replaced by a new default instance instead of causing a failure.
 */
using System.Globalization;

using ElvoNex.Implementationen.Exporte.Abbildungen;
using ElvoNex.Tools.CsvExport;


namespace ElvoNex.Implementationen.Exporte
{
  public class ZukunftPreiseExportSatzErsteller
      : CsvExportSatzErstellerBasis<ZukunftPreiseExport>
  {
    private const string _CsvZeile = "{0};{1};{2};{3};{4};{5};{6};{7}";


    public ZukunftPreiseExportSatzErsteller()
    {
      // Comma decimals and dot grouping are set in the base's _NumberFormat. The price fields
      // already arrive as strings from the select and appear as SQL Server formatted them.
      _NumberFormat = new NumberFormatInfo
                        {
                          NumberDecimalSeparator = ",",
                          NumberGroupSeparator = "."
                        };
    }

    public override string ErstelleZeileAus(ZukunftPreiseExport exportCsv)
    {
      if (exportCsv == null)
      {
        exportCsv = new ZukunftPreiseExport();
      }

      // Example start of a line: 010000420103;7;19.99;;24.99; — an empty VkRedu yields two
      // adjacent semicolons.
      return string.Format(_CsvZeile, 
        exportCsv.EanIpos, 
        exportCsv.FilialNr, 
        exportCsv.VkSoll,
        exportCsv.VkRedu,
        exportCsv.Uvp,
        exportCsv.AbDatum,
        exportCsv.BisDatum,
        exportCsv.Identnummer);
    }

  }
}

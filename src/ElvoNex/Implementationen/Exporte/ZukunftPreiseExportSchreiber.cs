/*
 * Writes the ZukunftPreise CSV export through the shared CSV writer base, wiring in the record
 * converter and the line formatter and setting the encoding to UTF-8. It adds SchreibeDateikopf,
 * which writes header lines to the base's _TempExportdatei. The header list it builds is empty.
 * The mapper calls SchreibeDateikopf once per run, right after BereiteCsvExportVor.
 */
using System.Collections.Generic;
using System.Text;

using ElvoNex.Implementationen.Exporte.Abbildungen;
using ElvoNex.Tools.CsvExport;

using Implementationen;



namespace ElvoNex.Implementationen.Exporte
{
  public interface IZukunftPreiseExportSchreiber
    : ICsvExportSchreiber<ZukunftPreiseExport>
  {
    void SchreibeDateikopf();
  }


  public class ZukunftPreiseExportSchreiber
      : CsvExportSchreiberBasis<ZukunftPreiseExport, ZukunftPreiseExport>,
        IZukunftPreiseExportSchreiber
  {
    public ZukunftPreiseExportSchreiber()
      : this(new ZukunftPreiseExportCsvWandler(),
             new ZukunftPreiseExportSatzErsteller())
    {
    }

    public ZukunftPreiseExportSchreiber(ICsvWandler<ZukunftPreiseExport, ZukunftPreiseExport> csvExportWandler,
      ICsvExportSatzErsteller<ZukunftPreiseExport> csvExportSatzErsteller)
      : base(csvExportWandler, csvExportSatzErsteller)
    {
      // Both constructors set UTF-8 after the base constructor has run, replacing whatever
      // encoding the base chose.
      SetzeEncoding(Encoding.UTF8);
    }

    public ZukunftPreiseExportSchreiber(ICsvWandler<ZukunftPreiseExport, ZukunftPreiseExport> csvExportWandler, 
                                        ICsvExportSatzErsteller<ZukunftPreiseExport> csvExportSatzErsteller,
                                        IVerzeichnisBasisOperationen verzeichnisBasisOperationen, 
                                        IDateiBasisOperationen dateiBasisOperationen, 
                                        IDateiSchreiber dateiSchreiber, 
                                        IDateiZipper dateiZipper)
      : base(csvExportWandler, csvExportSatzErsteller, verzeichnisBasisOperationen, dateiBasisOperationen, dateiSchreiber, dateiZipper)
    {
      SetzeEncoding(Encoding.UTF8);
    }

    public void SchreibeDateikopf()
    {
      List<string> zeilen = _ErstelleDateikopfFuer();
      // The encoding is also passed here explicitly as UTF-8, so the header write matches the
      // rows.
      _DateiSchreiber.Schreibe(zeilen, _TempExportdatei, Encoding.UTF8);
    }

    private List<string> _ErstelleDateikopfFuer()
    {
      return new List<string>();
    }
  }
}

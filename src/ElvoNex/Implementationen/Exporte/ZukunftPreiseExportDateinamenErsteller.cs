/*
 * Builds the full path of the ZukunftPreise CSV file. It reads the Allg_Transferpfad option,
 * appends a ZPREISEXP folder, then adds a file name stamped with the current date. Any failure is
 * logged and turned into an empty string, which ZukunftPreiseExportierer checks for and treats as
 * an error.
 */
using System;
using System.IO;

using Implementationen;

using GlobaleDefinitionen;



namespace ElvoNex.Implementationen.Exporte
{  
  public interface IZukunftPreiseExportDateinamenErsteller
  {
    string Erstelle(ServerParameter parameter);
  }


  public class ZukunftPreiseExportDateinamenErsteller
      : IZukunftPreiseExportDateinamenErsteller
  {
    private readonly IOptiService _OptiService;

    private readonly string _Format;


    public ZukunftPreiseExportDateinamenErsteller()
      : this(new OptiImplementation())
    {
    }

    public ZukunftPreiseExportDateinamenErsteller(IOptiService optiService)
    {
      _OptiService = optiService;
      // The {0} placeholder receives the date as yyyyMMdd, so the name is Z_PREISE followed by
      // eight digits and .csv. Two runs on the same day therefore produce the same path.
      _Format = "Z_PREISE{0}.csv";
    }

    public string Erstelle(ServerParameter parameter)
    {
      try
      {
        return _Erstelle(parameter);
      }
      catch (Exception ex)
      {
        // Exceptions, including the one for a missing transfer path below, are logged under this
        // class name instead of propagating.
        LogSchreiber.SchreibeException(LogLevel.Error,
                                       ex,
                                       parameter.UserId,
                                       "ZukunftPreiseExportDateinamenErsteller");
        return string.Empty;
      }
    }

    private string _Erstelle(ServerParameter parameter)
    {
      string exportPfad = _ErmittleDenExportPfad(parameter);

      string dateiname = _ErstelleDateiname();

      return Path.Combine(exportPfad, dateiname);
    }

    private string _ErstelleDateiname()
    {
      return string.Format(_Format,
                           DatumsBereitsteller.Jetzt().ToString("yyyyMMdd"));
    }

    private string _ErmittleDenExportPfad(ServerParameter parameter)
    {
      // With an empty default, a missing option and a blank option are treated the same way: both
      // end in the exception below.
      var exportpfad = _OptiService.HoleStringWertMitDefault(parameter,
                                                             OptiParameter.Allg_Transferpfad,
                                                             string.Empty);

      if (string.IsNullOrEmpty(exportpfad))
      {
        throw new InvalidDataException("Der Transferpfad konnte nicht ermittelt werden.");
      }

      // Example: transfer path T:\out gives T:\out\ZPREISEXP; _Erstelle then combines the file
      // name with it.
      return Path.Combine(exportpfad, "ZPREISEXP");
    }
  }
}

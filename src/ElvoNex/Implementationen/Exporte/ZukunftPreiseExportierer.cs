/*
 * Runs one ZukunftPreise export from start to finish. It builds the file path, makes sure the
 * folder exists, has the mapper query and write the CSV, then hands the folder to the uploader
 * with a *.CSV pattern. Inputs are kept in fields for the private steps, so each Exportiere call
 * overwrites the previous run's state. Any failure is logged and reported as fixed error text.
 * Success returns an empty string, which ZukunftPreiseTaskAusfuehrer reads as "no error".
 */
using System;

using Implementationen;

using GlobaleDefinitionen;



namespace ElvoNex.Implementationen.Exporte
{
  public interface IZukunftPreiseExportierer
  {
    string Exportiere(ServerParameter parameter, DateTime? letzteAusfuehrung);
  }


  public class ZukunftPreiseExportierer
    : IZukunftPreiseExportierer
  {
    private readonly IZukunftPreiseExportMapper _Mapper;
    private readonly IZukunftPreiseExportDateinamenErsteller _DateinameErsteller;
    private readonly IZukunftPreiseVerzeichnisHochlader _VerzeichnisHochlader;
    private readonly IVerzeichnisBasisOperationen _VerzeichnisBasisOperationen;


    private ServerParameter _ServerParameter;
    private DateTime? _LetzteAusfuehrung;

    /// <summary>
    /// Folder derived from the file name in _ErmittleExportPfadAus and reused by the upload step.
    /// </summary>
    private string _Exportpfad;


    public ZukunftPreiseExportierer()
      : this(new ZukunftPreiseExportMapper(),
             new ZukunftPreiseExportDateinamenErsteller(),
             new ZukunftPreiseVerzeichnisHochlader(),
             new VerzeichnisBasisOperationen())
    {
    }

    public ZukunftPreiseExportierer(IZukunftPreiseExportMapper mapper, IZukunftPreiseExportDateinamenErsteller dateinameErsteller, 
                                    IZukunftPreiseVerzeichnisHochlader verzeichnisHochlader, IVerzeichnisBasisOperationen verzeichnisBasisOperationen)
    {
      _Mapper = mapper;
      _DateinameErsteller = dateinameErsteller;
      _VerzeichnisHochlader = verzeichnisHochlader;
      _VerzeichnisBasisOperationen = verzeichnisBasisOperationen;
    }

    public string Exportiere(ServerParameter parameter, DateTime? letzteAusfuehrung)
    {
      // Parameters are stored before the try block so the catch can log with
      // _ServerParameter.UserId.
      _UebernehmeParameter(parameter, letzteAusfuehrung);
      try
      {
        return _Exportiere();
      }
      catch (Exception ex)
      {
        LogSchreiber.SchreibeException(ex, _ServerParameter.UserId, "IPOS");
        return "Fehler beim ZukunftPreise-Export!";
      }
    }

    private void _UebernehmeParameter(ServerParameter parameter, DateTime? letzteAusfuehrung)
    {
      _ServerParameter = parameter;
      _LetzteAusfuehrung = letzteAusfuehrung;
    }

    private string _Exportiere()
    {
      // The name builder logs its own errors and returns an empty string; that empty string
      // becomes an exception here so the catch in Exportiere reports it.
      string dateiname = _DateinameErsteller.Erstelle(_ServerParameter);
      if (string.IsNullOrEmpty(dateiname))
      {
        throw new Exception("Fehler beim Erstellen des Dateinamen.");
      }

      // Order matters: the folder must exist before the mapper writes into it, and the upload
      // follows the mapper so the written file is already there.
      _ErmittleExportPfadAus(dateiname);

      _ErstelleExportdatei(dateiname);

      _LadeExportverzeichnisHoch();

      return string.Empty;
    }

    private void _ErmittleExportPfadAus(string dateiname)
    {
      _Exportpfad = _VerzeichnisBasisOperationen.BestimmeVerzeichnis(dateiname);

      _VerzeichnisBasisOperationen.PruefeUndErstelleVerzeichnisse(_Exportpfad);
    }

    private void _ErstelleExportdatei(string dateiname)
    {
      DateTime exportDatum = _ErmittleExportdatum();

      FehlerObjekt fehler = _Mapper.ErmittelUndSchreibeDaten(_ServerParameter, dateiname, exportDatum);

      // Any collected message, whether from a row or from the move, aborts the run before the
      // upload.
      if (fehler.HatFehler())
      {
        throw new Exception("Fehler beim Erstelle der Exportdatei.");
      }
    }

    /// <summary>
    /// Without a last run time, the export date is midnight of the previous day; a run at 14:30
    /// uses 00:00 one day earlier. A stored last run time is used as it is, including its time
    /// part.
    /// </summary>
    private DateTime _ErmittleExportdatum()
    {
      if (_LetzteAusfuehrung.HasValue)
      {
        return _LetzteAusfuehrung.Value;
      }

      DateTime jetzt = DatumsBereitsteller.Jetzt();
      return jetzt.AddDays(-1).Date;
    }

    private void _LadeExportverzeichnisHoch()
    {
      _LadeVerzeichnisHoch(_Exportpfad);
    }

    private void _LadeVerzeichnisHoch(string exportpfad)
    {
      // The pattern is set before each upload because the same uploader instance serves every run
      // of this exporter.
      _VerzeichnisHochlader.DateiExtension = "*.CSV";

      _VerzeichnisHochlader.LadeVerzeichnisHoch(_ServerParameter, exportpfad);
    }
  }
}

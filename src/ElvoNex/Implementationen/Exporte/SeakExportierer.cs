/*
 * Runs one SEAK export. It builds a file path, makes sure its directory exists, has the mapper
 * write the data for an export date, then uploads the directory's CSV files. Parameters are kept
 * in fields so every step and the error handler can read them, and each call overwrites them.
 * Success returns an empty string; any failure is logged and returns a fixed error message instead
 * of throwing.
 */
using System;

using GlobaleDefinitionen;

using Implementationen;

namespace ElvoNex.Implementationen.Exporte
{
    public class SeakExportierer : ISeakExportierer
    {
        private readonly ISeakExportMapper _SeakExportMapper;
        private readonly ISeakExportDateinamenErsteller _DateinameErsteller;
        private readonly ISeakVerzeichnisHochlader _VerzeichnisHochlader;
        private readonly IVerzeichnisBasisOperationen _VerzeichnisBasisOperationen;

        private ServerParameter _ServerParameter;
        private DateTime? _LetzteAusfuehrung;
        private string _Exportpfad;

        public SeakExportierer()
            : this(new SeakExportMapper(),
                   new SeakExportDateinamenErsteller(),
                   new SeakVerzeichnisHochlader(),
                   new VerzeichnisBasisOperationen())
        { }

        public SeakExportierer(ISeakExportMapper seakExportMapper,
            ISeakExportDateinamenErsteller dateinameErsteller,
            ISeakVerzeichnisHochlader verzeichnisHochlader,
            IVerzeichnisBasisOperationen verzeichnisBasisOperationen)
        {
            _SeakExportMapper = seakExportMapper;
            _DateinameErsteller = dateinameErsteller;
            _VerzeichnisHochlader = verzeichnisHochlader;
            _VerzeichnisBasisOperationen = verzeichnisBasisOperationen;
        }

        public string Exportiere(ServerParameter parameter, DateTime? letzteAusfuehrung)
        {
            // The parameters are stored before the try so the catch can log with the caller's
            // UserId.
            _UebernehmeParameter(parameter, letzteAusfuehrung);
            try
            {
                return _Exportiere();
            }
            catch (Exception ex)
            {
                LogSchreiber.SchreibeException(ex, _ServerParameter.UserId, "IPOS");
                return "Fehler beim SEAK-Export!";
            }
        }

        private void _UebernehmeParameter(ServerParameter parameter, DateTime? letzteAusfuehrung)
        {
            _ServerParameter = parameter;
            _LetzteAusfuehrung = letzteAusfuehrung;
        }

        private string _Exportiere()
        {
            string dateiname = _DateinameErsteller.Erstelle(_ServerParameter);
            // The name creator signals failure with an empty string, so this turns it back into an
            // exception for the catch in Exportiere.
            if (string.IsNullOrEmpty(dateiname))
                throw new Exception("Fehler beim Erstellen des Dateinamen.");

            _ErmittleExportPfadAus(dateiname);
            _ErstelleExportdatei(dateiname);
            _LadeExportverzeichnisHoch();
            return string.Empty;
        }

        private void _ErmittleExportPfadAus(string dateiname)
        {
            // The directory is derived from the full file path, and it must exist before the
            // mapper writes the file into it.
            _Exportpfad = _VerzeichnisBasisOperationen.BestimmeVerzeichnis(dateiname);
            _VerzeichnisBasisOperationen.PruefeUndErstelleVerzeichnisse(_Exportpfad);
        }

        private void _ErstelleExportdatei(string dateiname)
        {
            DateTime exportdatum = _ErmittleExportdatum();
            FehlerObjekt fehler = _SeakExportMapper.ErmittelUndSchreibeDaten(_ServerParameter, dateiname, exportdatum);
            // The mapper reports problems through the returned FehlerObjekt rather than by
            // throwing, so the error is raised here to stop the upload.
            if(fehler.HatFehler())
                throw new Exception("Fehler beim Erstelle der Exportdatei.");
        }

        private DateTime _ErmittleExportdatum()
        {
            // A given last run is used as is, time included. Otherwise the export date is midnight
            // of the previous day: a run at 10:30 on the 15th gives the 14th at 00:00.
            if (_LetzteAusfuehrung.HasValue)
                return _LetzteAusfuehrung.Value;

            DateTime heute = DatumsBereitsteller.Jetzt();
            return heute.AddDays(-1).Date;
        }

        private void _LadeExportverzeichnisHoch()
        {
            _LadeVerzeichnisHoch(_Exportpfad);
        }

        private void _LadeVerzeichnisHoch(string exportpfad)
        {
            // The filter is set before each upload so that only files matching *.CSV in the export
            // directory are sent.
            _VerzeichnisHochlader.DateiExtension = "*.CSV";
            _VerzeichnisHochlader.LadeVerzeichnisHoch(_ServerParameter, exportpfad);
        }
    }
}

/*
 * Runs a complete export for one client: determines the registers to export, writes one file per
 * register that has a file name, records each file written without error as a new export, and
 * finally uploads all "*.SCS" files of the export folder. Any exception is logged and turned into
 * a fixed error text; both a finished export and a run with nothing to do return an empty string.
 * The export folder is taken from the first register with a file name, since every name is built
 * under the same transfer path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GlobaleDefinitionen;
using GlobaleDefinitionen.Extensions;
using Implementationen;

namespace ElvoNex.Implementationen.Exporte
{
    public class SimbaExportierer : ISimbaExportierer
    {
        public SimbaExportierer() : this(new SimbaExportKassenErmittler(), new SimbaExportMapper(), new ExpsImplementation(), new SimbaVerzeichnisHochlader(), new VerzeichnisBasisOperationen())
        {

        }

        public SimbaExportierer(ISimbaExportKassenErmittler simbaExportKassenErmittler, ISimbaExportMapper simbaExportMapper, IExpsService expsService, ISimbaVerzeichnisHochlader simbaVerzeichnisHochlader, IVerzeichnisBasisOperationen verzeichnisBasisOperationen)
        {
            _SimbaExportKassenErmittler = simbaExportKassenErmittler;
            _SimbaExportMapper = simbaExportMapper;
            _ExpsService = expsService;
            _SimbaVerzeichnisHochlader = simbaVerzeichnisHochlader;
            _VerzeichnisBasisOperationen = verzeichnisBasisOperationen;
        }

        /// <summary>
        /// The caller sees only a string: empty means done or nothing to do, any other value means
        /// the run stopped on an exception.
        /// </summary>
        public string Exportiere(ServerParameter parameter)
        {
            _ServerParameter = parameter;
            try
            {
                return _Exportiere();
            }
            catch (Exception ausnahme)
            {
                LogSchreiber.SchreibeException(ausnahme, _ServerParameter.UserId, "IPOS");
                return "Fehler beim Simba-Export!";
            }
        }

        private string _Exportiere()
        {
            var simbaExporte = _ErmittleSimbaExporte();
            if (_KeinExportNotwendig(simbaExporte))
            {
                return string.Empty;
            }

            // If no register has a file name, First throws InvalidOperationException and the run
            // ends with the error text before any file is written.
            _Exportpfad = _ErmittlePfadAus(simbaExporte.First(e => !string.IsNullOrWhiteSpace(e.Dateiname)).Dateiname);

            // Files are written before the upload, and the upload still runs when some registers
            // failed, sending whatever files the folder holds.
            _ErstelleAlleExportdateien(simbaExporte);
            _LadeExportverzeichnisHoch();

            return string.Empty;
        }

        private IList<SimbaExportKasse> _ErmittleSimbaExporte()
        {
            return _SimbaExportKassenErmittler.Ermittle(_ServerParameter);
        }

        private string _ErmittlePfadAus(string dateiname)
        {
            return _VerzeichnisBasisOperationen.BestimmeVerzeichnis(dateiname);
        }

        private void _ErstelleAlleExportdateien(IEnumerable<SimbaExportKasse> exportKassen)
        {
            foreach (var kasse in exportKassen)
            {
                _ErstelleExportdateiFuer(kasse);
            }
        }

        private void _ErstelleExportdateiFuer(SimbaExportKasse exportKasse)
        {
            // Such a register gets a warning in the log and no export entry, so its days are found
            // again next run.
            if (string.IsNullOrWhiteSpace(exportKasse.Dateiname))
            {
                LogSchreiber.SchreibeLogEintrag(LogLevel.Warning, "Dateiname ist leer für KeyFili " + exportKasse.KeyFili + " " + exportKasse.Kasse, _ServerParameter.UserId, "SimbaExport");
                return;
            }

            FehlerObjekt fehler = _ErstelleExportdatei(exportKasse);
            // Only an error-free write is recorded; a failed register keeps its old last export
            // and sequence number and is retried next run.
            if (!fehler.HatFehler())
            {
                _ProtokolliereExport(exportKasse);
            }
        }

        private FehlerObjekt _ErstelleExportdatei(SimbaExportKasse exportKasse)
        {
            // The time is taken before writing and stored as the export date; the next run reads
            // rows edited on or after it.
            _Exportdatum = DatumsBereitsteller.Jetzt();
            return _SimbaExportMapper.ErmittelUndSchreibeDaten(_ServerParameter, exportKasse);
        }

        private void _ProtokolliereExport(SimbaExportKasse exportKasse)
        {
            // Only the file name without folder is stored with the export entry.
            string dateinameOhnePfad = _VerzeichnisBasisOperationen.BestimmeDateinamen(exportKasse.Dateiname);
            _ExpsService.SpeichereNeuenExport(_ServerParameter, exportKasse, dateinameOhnePfad, _Exportdatum);
        }

        private void _LadeExportverzeichnisHoch()
        {
            // The filter is set on the shared uploader before each upload so only the export files
            // are sent.
            _SimbaVerzeichnisHochlader.DateiExtension = "*.SCS";
            _SimbaVerzeichnisHochlader.LadeVerzeichnisHoch(_ServerParameter, _Exportpfad);
        }

        private bool _KeinExportNotwendig(IEnumerable<SimbaExportKasse> exportKassen)
        {
            return !exportKassen.HatElemente();
        }

        private readonly ISimbaExportKassenErmittler _SimbaExportKassenErmittler;
        private readonly ISimbaExportMapper _SimbaExportMapper;
        private readonly IExpsService _ExpsService;
        private readonly ISimbaVerzeichnisHochlader _SimbaVerzeichnisHochlader;
        private readonly IVerzeichnisBasisOperationen _VerzeichnisBasisOperationen;

        private ServerParameter _ServerParameter;
        private string _Exportpfad;
        private DateTime _Exportdatum;
    }
}

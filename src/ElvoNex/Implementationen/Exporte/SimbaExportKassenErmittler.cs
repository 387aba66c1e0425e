/*
 * Determines which registers of one client need an export and prepares them. Ermittle checks the
 * parameter, loads the last export per branch and register, then loads the registers with their
 * pending days from the configured start date. An empty result ends here with a new empty list;
 * otherwise each register gets the sequence number of its last export and the list is handed to
 * the Erweiterer for accounting data and file names. The steps share their data through instance
 * fields and must run in this order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using GlobaleDefinitionen;
using GlobaleDefinitionen.Extensions;
using Implementationen;

namespace ElvoNex.Implementationen.Exporte
{
    public class SimbaExportKassenErmittler : ISimbaExportKassenErmittler
    {
        /// <summary>
        /// Wires the concrete option, export log, mapper and Erweiterer implementations.
        /// </summary>
        public SimbaExportKassenErmittler() : this(new global::Implementationen.OptiImplementation(), new ExpsImplementation(), new SimbaExportKasseMapper(), new SimbaExportKasseErweiterer())
        {

        }

        public SimbaExportKassenErmittler(IOptiService optiService, IExpsService expsService, ISimbaExportKasseMapper simbaExportKasseMapper, ISimbaExportKasseErweiterer simbaExportKasseErweiterer)
        {
            _OptiService = optiService;
            _ExpsService = expsService;
            _SimbaExportKasseMapper = simbaExportKasseMapper;
            _SimbaExportKasseErweiterer = simbaExportKasseErweiterer;
        }

        public IList<SimbaExportKasse> Ermittle(ServerParameter serverParameter)
        {
            _UebernehmeServerParameter(serverParameter);
            _ErmittleLetztenExporteGruppiertNachFilialeUndKasse();
            _ErmittleAlleExportKassen();

            // With no registers the sequence lookup and the Erweiterer are skipped entirely.
            if (!_ExportKassen.HatElemente())
            {
                return new List<SimbaExportKasse>();
            }

            _ErweitereExportKassenUmLfdNrUndLetzteAusfuehrung();
            _ErweitereExportkassen();

            return _ExportKassen;
        }

        private void _ErmittleLetztenExporteGruppiertNachFilialeUndKasse()
        {
            _LetzteExporte = _ExpsService.HoleLetzteExporte(_ServerParameter);
        }

        private void _ErmittleAlleExportKassen()
        {
            // The option id is held in _OptionStartdatumSimbaExport; when the option is unset the
            // fixed default below is used. The date only matters for registers that have never
            // been exported.
            DateTime startdatum = _OptiService.HoleDateTimeWertMitDefault(_ServerParameter, _OptionStartdatumSimbaExport, _LetzteAusfuehrungVorbelegung);
            _ExportKassen = _SimbaExportKasseMapper.HoleAlleSimbaExportKassen(_ServerParameter, startdatum);
        }

        /// <summary>
        /// Start date used when the option is not configured.
        /// </summary>
        private readonly DateTime _LetzteAusfuehrungVorbelegung = new DateTime(2016, 1, 1);

        private void _ErweitereExportKassenUmLfdNrUndLetzteAusfuehrung()
        {
            foreach (var kasse in _ExportKassen)
            {
                _Erweitere(kasse);
            }
        }

        private void _Erweitere(SimbaExportKasse exportKasse)
        {
            var letzterExport = _ErmittleLetztenExportFuer(exportKasse);

            // No earlier export gives 0, which the name builder turns into sequence number "0001".
            exportKasse.LetzteLfdNr = letzterExport == null ? 0 : letzterExport.exps_lfdnr;
        }

        private Exps _ErmittleLetztenExportFuer(SimbaExportKasse exportKasse)
        {
            // Matches on branch key and register number; the first matching entry is taken.
            return _LetzteExporte.FirstOrDefault(x => x.exps_key_fili.Equals(exportKasse.KeyFili) && x.exps_kasse.Equals(exportKasse.Kasse));
        }

        private void _ErweitereExportkassen()
        {
            // The Erweiterer changes and returns the same list, so this assignment keeps the same
            // instance.
            _ExportKassen = _SimbaExportKasseErweiterer.Erweitere(_ServerParameter, _ExportKassen);
        }

        private void _UebernehmeServerParameter(ServerParameter serverParameter)
        {
            if (serverParameter == null)
            {
                throw new ArgumentNullException("serverParameter");
            }

            // The parameter is stored only after the null check, so later steps can use it without
            // checking again.
            _ServerParameter = serverParameter;
        }

        private const int _OptionStartdatumSimbaExport = 5400;

        private readonly IOptiService _OptiService;
        private readonly IExpsService _ExpsService;
        private readonly ISimbaExportKasseMapper _SimbaExportKasseMapper;
        private readonly ISimbaExportKasseErweiterer _SimbaExportKasseErweiterer;

        private ServerParameter _ServerParameter;
        private IList<Exps> _LetzteExporte;
        private IList<SimbaExportKasse> _ExportKassen;
    }
}

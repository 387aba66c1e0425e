/*
 * Collects the records for a sales report. ErstelleFuer builds the filter from the parameters and
 * start values, then fetches the data through the sales-report query of the injected
 * IExportAuswertungsdatenErmittler. The export entry and start values are kept in fields because
 * the overridden _ErmittleDatenFuer receives only filter and export group, so they must be set
 * before it runs.
 */
using GlobaleDefinitionen;
using System.Collections.Generic;

namespace ElvoNex.Implementationen.Exporte.TELVINIA.SalesReport
{
    public class ExportdatenErsteller : ExportdatenErstellerBasis<GlobaleDefinitionen.ExportAuswertungsdaten>
    {
        /// <summary>
        /// Kept as its own field so the override can call ErmittleSalesReportDatenFuer; the same
        /// instance is also handed to the base.
        /// </summary>
        protected readonly IExportAuswertungsdatenErmittler _ExportdatenErmittler;
        private Exli _Export;
        private Exlo _Startwerte;

        public ExportdatenErsteller()
            : this(new ExportAuswertungsdatenErmittler(), Fabriken.ExportFabrik().Erzeuge<IExportdatenFilterErsteller<ExportAuswertungsdaten>>("SlsRpt"))
        {
        }

        public ExportdatenErsteller(
            IExportAuswertungsdatenErmittler exportdatenErmittler,
            IExportdatenFilterErsteller<ExportAuswertungsdaten> exportdatenFilterErsteller)
            : base(exportdatenErmittler, exportdatenFilterErsteller)
        {
            _ExportdatenErmittler = exportdatenErmittler;
        }

        public override IList<ExportAuswertungsdaten> ErstelleFuer(ServerParameter parameter, Exli export, Exlo startwerte)
        {
            _Export = export;
            _Startwerte = startwerte;
            // The fields are assigned above first, because the override called next reads them
            // instead of taking them as arguments.
            var filter = this._ErstelleFilterFuer(parameter, startwerte);
            return this._ErmittleDatenFuer(parameter, filter, export.exli_exportgruppe);
        }

        protected override IList<ExportAuswertungsdaten> _ErmittleDatenFuer(
            ServerParameter parameter,
            List<Filterkriterium> filter,
            string exliExportgruppe)
        {
            // Uses _Export and _Startwerte from the most recent ErstelleFuer call.
            return this._ExportdatenErmittler.ErmittleSalesReportDatenFuer(parameter, filter, _Export, _Startwerte);
        }
    }
}

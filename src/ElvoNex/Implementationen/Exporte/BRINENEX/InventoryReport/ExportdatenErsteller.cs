/*
 * Builds the export data for the inventory report. ErstelleFuer stores the export record in a
 * field and then defers to the base class. The data-fetch override reads that stored record, so it
 * depends on ErstelleFuer having run earlier on the same instance.
 */
using System.Collections.Generic;

using GlobaleDefinitionen;



namespace ElvoNex.Implementationen.Exporte.BRINENEX.InventoryReport
{
    public class ExportdatenErsteller
        : ExportdatenErstellerBasis<ExportAuswertungsdaten>
    {
        /// <summary>
        /// Export record from the most recent ErstelleFuer call; each call overwrites it, and on a
        /// fresh instance it is still null.
        /// </summary>
        private Exli _Export;

        /// <summary>
        /// Default wiring uses a new ExportAuswertungsdatenErmittler and the filter builder that
        /// the export factory creates for the key "InvRpt".
        /// </summary>
        public ExportdatenErsteller()
            : this(new ExportAuswertungsdatenErmittler(), Fabriken.ExportFabrik().Erzeuge<IExportdatenFilterErsteller<ExportAuswertungsdaten>>("InvRpt"))
        {
        }

        public ExportdatenErsteller(IExportdatenErmittler<ExportAuswertungsdaten> exportdatenErmittler, 
                                    IExportdatenFilterErsteller<ExportAuswertungsdaten> exportdatenFilterErsteller)
            : base(exportdatenErmittler, exportdatenFilterErsteller)
        {
        }

        public override IList<ExportAuswertungsdaten> ErstelleFuer(ServerParameter parameter, Exli export, Exlo startwerte)
        {
            _Export = export;
            return base.ErstelleFuer(parameter, export, startwerte);
        }

        protected override IList<ExportAuswertungsdaten> _ErmittleDatenFuer(ServerParameter parameter, List<Filterkriterium> filter, string exliExportgruppe)
        {
            // The query receives the export record stored by ErstelleFuer, not a value taken from
            // the arguments of this call.
            return _DatenErmittler.ErmittleInventoryReportDatenFuer(parameter, filter, _Export);
        }
    }
}

/*
 * Gathers the rows for the inventory transfer report. ErstelleFuer stores the export record in
 * _Export before delegating to the base class. _ErmittleDatenFuer reads that record and passes it
 * to the ermittler's transfer-specific query, so it only has a meaningful record once ErstelleFuer
 * has set it.
 */
using System.Collections.Generic;
using ElvoNex.Implementationen.Edifact;
using ElvoNex.Implementationen.Exporte;
using GlobaleDefinitionen;
using Implementationen;

namespace ElvoNex.Implementationen.Exporte.BRINENEX.InventoryUReport
{
    public class ExportdatenErsteller : ExportdatenErstellerBasis<ExportAuswertungsdaten>
    {
        /// <summary>
        /// Holds the Exli of the current ErstelleFuer call; it is instance state shared between the
        /// two overrides.
        /// </summary>
        private Exli _Export;

        /// <summary>
        /// The filter creator comes from the export factory under the key "ECCINVURPT", the same
        /// key ReportVerzeichnisHochlader sets as its Edem format.
        /// </summary>
        public ExportdatenErsteller() 
            : this(new ExportAuswertungsdatenErmittler(),
             Fabriken.ExportFabrik().Erzeuge<IExportdatenFilterErsteller<ExportAuswertungsdaten>>("ECCINVURPT"))
        {
        }

        public ExportdatenErsteller(IExportdatenErmittler<ExportAuswertungsdaten> exportdatenErmittler, IExportdatenFilterErsteller<ExportAuswertungsdaten> exportdatenFilterErsteller) : base(exportdatenErmittler, exportdatenFilterErsteller)
        {
        }

        public override IList<ExportAuswertungsdaten> ErstelleFuer(ServerParameter parameter, Exli export, Exlo startwerte)
        {
            // This must be set before the base call, because the data query below reads it.
            _Export = export;
            return base.ErstelleFuer(parameter, export, startwerte);
        }

        protected override IList<ExportAuswertungsdaten> _ErmittleDatenFuer(ServerParameter parameter, List<Filterkriterium> filter, string exliExportgruppe)
        {
            // The query receives the stored export record instead of the group name passed in,
            // together with the prepared filter.
            return _DatenErmittler.ErmittleInventoryUmlagerungReportDatenFuer(parameter, filter, _Export);
        }
    }
}

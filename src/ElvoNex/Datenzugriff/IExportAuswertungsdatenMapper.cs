/*
 * Declares the reads of evaluation data for the sales, inventory and inventory relocation reports.
 * Each takes a ServerParameter, filters and an Exli, and the sales read also takes an Exlo.
 */
using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IExportAuswertungsdatenMapper : IDatenMapper<ExportAuswertungsdaten>
    {
        IList<ExportAuswertungsdaten> HoleDatenFuerSalesReport(ServerParameter serverParameter, IList<Filterkriterium> filter, Exli export, Exlo startwerte);

        IList<ExportAuswertungsdaten> HoleDatenFuerInventoryReport(ServerParameter serverParameter, IList<Filterkriterium> filter, Exli export);

        IList<ExportAuswertungsdaten> HoleDatenFuerInventoryUmlagerungReport(ServerParameter serverParameter, IList<Filterkriterium> filter, Exli export);
    }
}

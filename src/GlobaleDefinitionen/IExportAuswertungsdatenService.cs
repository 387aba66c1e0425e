/*
 * Declares fetching report data for sales, inventory and inventory transfers. Each query takes
 * filters and an export definition, and only the sales query also receives export log start
 * values.
 */
using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    public interface IExportAuswertungsdatenService
    {
        IList<ExportAuswertungsdaten> HoleDatenFuerSalesReport(ServerParameter parameter, IList<Filterkriterium> filter, Exli export, Exlo startwerte);

        IList<ExportAuswertungsdaten> HoleDatenFuerInventoryReport(ServerParameter parameter, IList<Filterkriterium> filter, Exli export);

        IList<ExportAuswertungsdaten> HoleDatenFuerInventoryUmlagerungReport(ServerParameter parameter, IList<Filterkriterium> filter, Exli export);
    }
}

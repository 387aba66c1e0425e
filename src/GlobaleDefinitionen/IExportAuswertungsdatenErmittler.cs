/*
 * Adds a sales report query, which also takes export log start values, to the inventory data
 * queries.
 */
using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    public interface IExportAuswertungsdatenErmittler : IExportdatenErmittler<ExportAuswertungsdaten>
    {
        IList<ExportAuswertungsdaten> ErmittleSalesReportDatenFuer(ServerParameter serverParameter, IList<Filterkriterium> filter, Exli export, Exlo startwerte);
    }
}

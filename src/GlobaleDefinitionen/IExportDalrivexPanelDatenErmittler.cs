/*
 * Extends the panel data queries with sales and inventory variants that write into the transfer
 * folder themselves and return only errors, not data.
 */
using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    public interface IExportDalrivexPanelDatenErmittler : IExportdatenErmittler<DalrivexPanelDaten>
    {
        FehlerObjekt ErmittleUndSchreibeSalesReportDatenFuer(ServerParameter parameter, IList<Filterkriterium> filter, Exli export, string transferPfad);

        FehlerObjekt ErmittleUndSchreibeInventoryReportDatenFuer(ServerParameter parameter, IList<Filterkriterium> filter, Exli export, string transferPfad);
    }
}

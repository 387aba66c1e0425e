/*
 * Declares the panel sales and inventory report calls; each gets filters, a group and a file name
 * and returns an Exlo.
 */
using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IExportDalrivexPanelDatenMapper : IDatenMapper<DalrivexPanelDaten>
    {
        Exlo ErmittelUndSchreibeDatenFuerSalesReport(ServerParameter parameter, IList<Filterkriterium> filter, string gruppe, string datei);

        Exlo ErmittelUndSchreibeDatenInventoryReport(ServerParameter parameter, IList<Filterkriterium> filter, string gruppe, string datei);
    }
}

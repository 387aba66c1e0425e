/*
 * Service counterpart of the panel mapper: the same two report calls with filters, group and file
 * name, each returning an Exlo.
 */
using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IExportDalrivexPanelDatenService
    {
        Exlo ErmittelUndSchreibeDatenFuerSalesReport(ServerParameter parameter, IList<Filterkriterium> filter, string gruppe, string datei);

        Exlo ErmittelUndSchreibeDatenFuerInventoryReport(ServerParameter parameter, IList<Filterkriterium> filter, string gruppe, string datei);
    }
}

/*
 * Declares conversion of DalrivexPanelDaten items into a list of DalrivexPanelArtikelCsv objects.
 */
using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    public interface IDalrivexPanelArtikelCsvWandler
    {
        List<DalrivexPanelArtikelCsv> Wandle(IEnumerable<DalrivexPanelDaten> liste);
    }
}

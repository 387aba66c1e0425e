/*
 * Extends the DalrivexPanelDaten export filter builder with a criteria list built for one
 * bkorNummer.
 */
using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    public interface ISlsRptDalrivexPanelDatenFilterErsteller : IExportdatenFilterErsteller<DalrivexPanelDaten>
    {
        List<Filterkriterium> ErstelleFilterInklVollstaendigerFurnituren(ServerParameter parameter, int bkorNummer);
    }
}

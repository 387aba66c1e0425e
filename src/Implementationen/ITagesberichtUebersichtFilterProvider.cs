/*
 * Declares building filter criteria from server parameters, overview filter settings and a list of
 * product group strings in use.
 */
using System.Collections.Generic;
using GlobaleDefinitionen;

namespace Implementationen
{
    public interface ITagesberichtUebersichtFilterProvider
    {
        IList<Filterkriterium> ErstelleFilterFuer(ServerParameter parameter, TagesberichtUebersichtFilterParameter filterParameter, IList<string> listeVerwendeteWarengruppen);
    }
}

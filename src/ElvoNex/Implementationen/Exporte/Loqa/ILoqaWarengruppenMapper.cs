/*
 * Declares a single lookup that yields LoqaWarengruppe items for the given server parameters.
 */
using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte.Loqa
{
    public interface ILoqaWarengruppenMapper
    {
        IList<LoqaWarengruppe> ErmittleWarengruppen(ServerParameter serverparameter);
    }
}

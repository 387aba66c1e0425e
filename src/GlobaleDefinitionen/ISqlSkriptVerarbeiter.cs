/*
 * Contract that processes a list of Scri script rows against a transfer folder.
 */
using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    public interface ISqlSkriptVerarbeiter
    {
        void Verarbeite(ServerParameter serverParameter, IList<Scri> skriptListe, string transferpfad);
    }
}

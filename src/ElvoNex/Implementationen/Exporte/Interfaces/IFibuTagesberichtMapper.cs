/*
 * Contract that returns the Tagesbericht entries matching a Filterkriterium list for the server
 * parameters.
 */
using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte.Interfaces
{
    public interface IFibuTagesberichtMapper
    {
        IList<Tagesbericht> HoleTagesberichteFuer(ServerParameter serverParameter, IList<Filterkriterium> filter);
    }
}

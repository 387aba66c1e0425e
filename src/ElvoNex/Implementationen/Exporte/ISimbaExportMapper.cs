/*
 * Implemented by SimbaExportMapper, which reads and writes one till's bookings and returns the
 * collected errors.
 */
using System;
using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte
{
    public interface ISimbaExportMapper
    {
        FehlerObjekt ErmittelUndSchreibeDaten(ServerParameter serverParameter, SimbaExportKasse exportKasse);
    }
}

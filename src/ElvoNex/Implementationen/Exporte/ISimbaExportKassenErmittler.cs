/*
 * Contract that determines the SimbaExportKasse list for the given server parameters.
 */
using System;
using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte
{
    public interface ISimbaExportKassenErmittler
    {
        IList<SimbaExportKasse> Ermittle(ServerParameter serverParameter);
    }
}

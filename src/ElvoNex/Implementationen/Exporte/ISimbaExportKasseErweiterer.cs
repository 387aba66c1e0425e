/*
 * Contract that takes server parameters and a SimbaExportKasse list and returns another list.
 */
using System;
using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte
{
    public interface ISimbaExportKasseErweiterer
    {
        IList<SimbaExportKasse> Erweitere(ServerParameter serverParameter, IList<SimbaExportKasse> exportKassen);
    }
}

/*
 * Contract that loads all SimbaExportKasse entries for the given server parameters and start date.
 */
using System;
using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte
{
    public interface ISimbaExportKasseMapper
    {
        IList<SimbaExportKasse> HoleAlleSimbaExportKassen(ServerParameter parameter, DateTime startDatum);
    }
}

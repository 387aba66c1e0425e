/*
 * SimbaExportTaskAusfuehrer logs any non-empty string returned here as an error.
 */
using System;
using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte
{
    public interface ISimbaExportierer
    {
        string Exportiere(ServerParameter parameter);
    }
}

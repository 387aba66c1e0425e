/*
 * Handler contract: CanHandle tells whether it serves a given type, and the export call returns a
 * string list; the table name is optional.
 */
using System;
using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte.Loqa
{
    public interface ILoqaDatenErmittler
    {
        bool CanHandle(Type loqaDatenErmittler);

        Ergebnis<IList<string>> ErmittleLoqaExportDaten(ServerParameter serverParameter, DateTime letzteAusfuehrung, string tabellenname = null);
    }
}

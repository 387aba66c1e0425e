/*
 * Contract returning, inside an Ergebnis, the string identifiers selected by a last-run date.
 */
using System;
using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte.Loqa
{
    public interface ILoqaLoeschDatenErmittler
    {
        Ergebnis<IList<string>> ErmittleLoqaIdsFuersLoeschen(ServerParameter serverParameter, DateTime letzteAusfuehrung);
    }
}

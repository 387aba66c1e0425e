/*
 * Contract returning LoqaLieferant entries from a last-run date and a table name.
 */
using System;
using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte.Loqa
{
    public interface ILoqaLieferantMapper
    {
        IList<LoqaLieferant> ErmittleLieferantStammdaten(ServerParameter parameter, DateTime letzteAusfuehrung, string tabellenname);
    }
}

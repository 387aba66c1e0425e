/*
 * Contract returning LoqaPersonal entries for the server parameters and a last-run date.
 */
using System;
using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte.Loqa
{
    public interface ILoqaPersonalMapper
    {
        IList<LoqaPersonal> ErmittlePersonalStammdaten(ServerParameter serverparameter, DateTime letzteAusfuehrung);
    }
}

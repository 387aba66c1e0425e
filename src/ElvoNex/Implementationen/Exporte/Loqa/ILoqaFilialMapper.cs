/*
 * Contract returning LoqaFiliale entries, either all of them for the parameters or those selected
 * by a last-run date.
 */
using System;
using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte.Loqa
{
    public interface ILoqaFilialMapper
    {
        IList<LoqaFiliale> ErmittleFilialDaten(ServerParameter parameter);

        IList<LoqaFiliale> ErmittleGeloeschteFilialDaten(ServerParameter serverparameter, DateTime letzteAusfuehrung);
    }
}

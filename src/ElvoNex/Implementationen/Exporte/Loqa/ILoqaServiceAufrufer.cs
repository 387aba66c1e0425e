/*
 * Contract for one service call; the last-run date may be null, and errors come back.
 */
using System;
using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte.Loqa
{
    public interface ILoqaServiceAufrufer
    {
        FehlerObjekt RufeDatenexportAuf(ServerParameter serverParameter, DateTime? letzteAusfuehrung);
    }
}

/*
 * Contract that runs the Tagesumsatz export from the last run time, or null, and returns a string.
 */
using System;

namespace GlobaleDefinitionen
{
    public interface ITagesumsatzExportierer
    {
        string Exportiere(ServerParameter parameter, DateTime? letzteAusfuehrung);
    }
}

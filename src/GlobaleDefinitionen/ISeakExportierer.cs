/*
 * Contract that runs a Seak export from the last run time, or null, and returns a string.
 */
using System;

namespace GlobaleDefinitionen
{
    public interface ISeakExportierer
    {
        string Exportiere(ServerParameter parameter, DateTime? letzteAusfuehrung);
    }
}

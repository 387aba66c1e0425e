using System.Data.Common;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Access to the ERP database: connections and parameters of the configured provider.
    /// </summary>
    public interface IDbZugriff
    {
        int CommandTimeout { get; }

        DbConnection ErzeugeVerbindung();

        DbParameter ErzeugeParameter(string name, object wert);

        void SetzeCommandTimeout(int sekunden);
    }
}

using System;
using System.Data.Common;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Database access through the ADO.NET provider that the settings name (System.Data.SqlClient
    /// unless set otherwise) and the connection string of the settings.
    /// </summary>
    public class DbZugriffSql : IDbZugriff
    {
        /// <summary>
        /// Assembly-qualified type of the provider factory; it must have a static Instance field.
        /// </summary>
        public static string Providertyp = "System.Data.SqlClient.SqlClientFactory, System.Data.SqlClient";

        public static string Verbindungszeichenfolge;

        private int _CommandTimeout = 30;

        public int CommandTimeout
        {
            get { return _CommandTimeout; }
        }

        public static DbProviderFactory Fabrik()
        {
            var typ = Type.GetType(Providertyp, true);
            return (DbProviderFactory)typ.GetField("Instance").GetValue(null);
        }

        public DbConnection ErzeugeVerbindung()
        {
            var verbindung = Fabrik().CreateConnection();
            verbindung.ConnectionString = Verbindungszeichenfolge;
            return verbindung;
        }

        public DbParameter ErzeugeParameter(string name, object wert)
        {
            var parameter = Fabrik().CreateParameter();
            parameter.ParameterName = name;
            parameter.Value = wert ?? DBNull.Value;
            return parameter;
        }

        public void SetzeCommandTimeout(int sekunden)
        {
            _CommandTimeout = sekunden;
        }
    }
}

// Stand-in for SQL Server: the ADO.NET provider factory that the settings name in place of
// System.Data.SqlClient. It hands on to Npgsql.
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using Npgsql;

namespace SqlServerStandIn
{
    public sealed class StandInFabrik : DbProviderFactory
    {
        public static readonly StandInFabrik Instance = new StandInFabrik();

        public override DbConnection CreateConnection()
        {
            return new StandInVerbindung();
        }

        public override DbCommand CreateCommand()
        {
            return new StandInBefehl();
        }

        public override DbParameter CreateParameter()
        {
            return new NpgsqlParameter();
        }

        /// <summary>
        /// Runs a T-SQL script whose batches are separated by GO lines.
        /// </summary>
        public static void LadeSkript(string verbindungszeichenfolge, string pfad)
        {
            using (var verbindung = new StandInVerbindung { ConnectionString = verbindungszeichenfolge })
            {
                verbindung.Open();
                foreach (var stapel in Regex.Split(File.ReadAllText(pfad), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                {
                    if (string.IsNullOrWhiteSpace(stapel))
                    {
                        continue;
                    }
                    using (var befehl = verbindung.CreateCommand())
                    {
                        befehl.CommandText = stapel;
                        befehl.ExecuteNonQuery();
                    }
                }
            }
        }
    }
}

using System;
using System.IO;
using ElvoNex.Datenzugriff;
using Npgsql;
using SqlServerStandIn;
using Xunit;

namespace ElvoNex.Tests.Datenbank
{
    /// <summary>
    /// A fresh database elvonex_test on the cluster of tests/db.sh, with the schema loaded through
    /// the SQL Server stand-in, as the settings of a run point the code at it.
    /// </summary>
    public class DatenbankFixture
    {
        public const string Server = "Host=127.0.0.1;Port=5433;Username=postgres;Pooling=true";

        public DatenbankFixture()
        {
            using (var verbindung = new NpgsqlConnection(Server + ";Database=postgres"))
            {
                verbindung.Open();
                new NpgsqlCommand("DROP DATABASE IF EXISTS elvonex_test WITH (FORCE)", verbindung).ExecuteNonQuery();
                new NpgsqlCommand("CREATE DATABASE elvonex_test", verbindung).ExecuteNonQuery();
            }
            DbZugriffSql.Providertyp = typeof(StandInFabrik).AssemblyQualifiedName;
            DbZugriffSql.Verbindungszeichenfolge = Server + ";Database=elvonex_test";
            StandInFabrik.LadeSkript(DbZugriffSql.Verbindungszeichenfolge, _Schema());
        }

        /// <summary>
        /// Runs plain SQL (PostgreSQL) for test data.
        /// </summary>
        public void Sql(string sql)
        {
            using (var verbindung = new NpgsqlConnection(DbZugriffSql.Verbindungszeichenfolge + ";SearchPath=dbo,public"))
            {
                verbindung.Open();
                new NpgsqlCommand(sql, verbindung).ExecuteNonQuery();
            }
        }

        private static string _Schema()
        {
            var ordner = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(ordner.FullName, "ElvoNex.sln")))
            {
                ordner = ordner.Parent;
            }
            return Path.Combine(ordner.FullName, "src", "Datenbank", "ElvoNex.sql");
        }
    }

    [CollectionDefinition("Datenbank")]
    public class DatenbankSammlung : ICollectionFixture<DatenbankFixture>
    {
    }
}

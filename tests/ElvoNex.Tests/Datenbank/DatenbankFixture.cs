using System;
using System.IO;
using ElvoNex.Datenzugriff;
using Npgsql;
using SqlServerStandIn;
using Xunit;

// The clocks of the code are static, so tests that set them must not run beside others.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ElvoNex.Tests.Datenbank
{
    /// <summary>
    /// A fresh database elvonex_test on the cluster of tests/db.sh, with the schema loaded through
    /// the SQL Server stand-in, as the settings of a run point the code at it.
    /// </summary>
    public class DatenbankFixture
    {
        public const string Server = "Host=127.0.0.1;Port=5433;Username=postgres;Pooling=true";

        /// <summary>
        /// Root folder of the FTP server of tests/ftp.sh (127.0.0.1:2121, user elvonex).
        /// </summary>
        public const string FtpOrdner = "/tmp/elvonex-ftp";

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

        /// <summary>
        /// The number that a plain SQL count returns.
        /// </summary>
        public long Anzahl(string sql)
        {
            using (var verbindung = new NpgsqlConnection(DbZugriffSql.Verbindungszeichenfolge + ";SearchPath=dbo,public"))
            {
                verbindung.Open();
                return (long)new NpgsqlCommand(sql, verbindung).ExecuteScalar();
            }
        }

        /// <summary>
        /// An upload target of the format on the test FTP server, into a new folder of its own;
        /// returns that folder.
        /// </summary>
        public string Ziel(int edem, string format)
        {
            var ordner = format + "-" + Guid.NewGuid().ToString("N");
            Sql($"INSERT INTO edem VALUES ({edem}, '{format}', '127.0.0.1', 2121, 'elvonex', 'elvonex', '/{ordner}', '/{ordner}/bilder')");
            return Path.Combine(FtpOrdner, ordner);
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

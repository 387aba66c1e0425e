// Stand-in for SQL Server: a connection that opens a PostgreSQL connection with the dbo schema
// first in the search path, and installs compat.sql into a database that lacks it.
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using Npgsql;

namespace SqlServerStandIn
{
    public sealed class StandInVerbindung : DbConnection
    {
        private static readonly HashSet<string> _Vorbereitet = new HashSet<string>();
        private string _Verbindungszeichenfolge = string.Empty;

        internal NpgsqlConnection Innen { get; private set; }

        public override string ConnectionString
        {
            get { return _Verbindungszeichenfolge; }
            set { _Verbindungszeichenfolge = value ?? string.Empty; }
        }

        public override string Database => Innen?.Database ?? new NpgsqlConnectionStringBuilder(_Verbindungszeichenfolge).Database;
        /// <summary>
        /// When not open, DataSource and ServerVersion give null here; SqlConnection gives the
        /// server named in the connection string for DataSource and throws
        /// InvalidOperationException for ServerVersion.
        /// </summary>
        public override string DataSource => Innen?.DataSource;
        public override string ServerVersion => Innen?.ServerVersion;
        public override ConnectionState State => Innen?.State ?? ConnectionState.Closed;

        public override void Open()
        {
            var einstellungen = new NpgsqlConnectionStringBuilder(_Verbindungszeichenfolge) { SearchPath = "dbo,public" };
            Innen = new NpgsqlConnection(einstellungen.ConnectionString);
            Innen.Open();
            _BereiteDatenbankVor(einstellungen.ConnectionString);
        }

        private void _BereiteDatenbankVor(string schluessel)
        {
            lock (_Vorbereitet)
            {
                if (_Vorbereitet.Contains(schluessel))
                {
                    return;
                }
                using (var pruefung = new NpgsqlCommand("SELECT to_regclass('public.mssql_prozedur') IS NOT NULL", Innen))
                {
                    if (!(bool)pruefung.ExecuteScalar())
                    {
                        using (var strom = typeof(StandInVerbindung).Assembly.GetManifestResourceStream("compat.sql"))
                        using (var leser = new StreamReader(strom))
                        using (var befehl = new NpgsqlCommand(leser.ReadToEnd(), Innen))
                        {
                            befehl.ExecuteNonQuery();
                        }
                    }
                }
                _Vorbereitet.Add(schluessel);
            }
        }

        public override void Close()
        {
            Innen?.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Innen?.Dispose();
            }
            base.Dispose(disposing);
        }

        public override void ChangeDatabase(string databaseName)
        {
            Innen.ChangeDatabase(databaseName);
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return Innen.BeginTransaction(isolationLevel);
        }

        protected override DbCommand CreateDbCommand()
        {
            return new StandInBefehl { Connection = this };
        }
    }
}

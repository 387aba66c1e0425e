// Stand-in for SQL Server: a command that rewrites its T-SQL before Npgsql runs it, keeps the
// text of CREATE PROCEDURE and runs exec by binding the arguments to the procedure's parameters
// by position.
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text.RegularExpressions;
using Npgsql;

namespace SqlServerStandIn
{
    public sealed class StandInBefehl : DbCommand
    {
        private readonly NpgsqlCommand _Innen = new NpgsqlCommand();
        private StandInVerbindung _Verbindung;

        public override string CommandText { get; set; }
        public override int CommandTimeout { get => _Innen.CommandTimeout; set => _Innen.CommandTimeout = value; }
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }

        protected override DbConnection DbConnection
        {
            get { return _Verbindung; }
            set { _Verbindung = (StandInVerbindung)value; }
        }

        protected override DbParameterCollection DbParameterCollection => _Innen.Parameters;

        protected override DbTransaction DbTransaction { get => _Innen.Transaction; set => _Innen.Transaction = (NpgsqlTransaction)value; }

        public override void Cancel()
        {
            _Innen.Cancel();
        }

        /// <summary>
        /// Does nothing here; SqlCommand.Prepare creates a prepared version of the command on the
        /// server.
        /// </summary>
        public override void Prepare()
        {
        }

        protected override DbParameter CreateDbParameter()
        {
            return new NpgsqlParameter();
        }

        /// <summary>
        /// A procedure definition runs nothing and gives 0, whereas SqlCommand.ExecuteNonQuery
        /// gives -1 for statements other than UPDATE, INSERT and DELETE, such as CREATE PROCEDURE.
        /// </summary>
        public override int ExecuteNonQuery()
        {
            return _Vorbereiten() ? _Innen.ExecuteNonQuery() : 0;
        }

        public override object ExecuteScalar()
        {
            return _Vorbereiten() ? _Innen.ExecuteScalar() : null;
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            _Vorbereiten();
            return _Innen.ExecuteReader(behavior);
        }

        /// <summary>
        /// Sets the PostgreSQL text on the inner command; false when the statement was a procedure
        /// definition, which is only stored.
        /// </summary>
        private bool _Vorbereiten()
        {
            _Innen.Connection = _Verbindung.Innen;
            var text = CommandText ?? string.Empty;
            var prozedur = Regex.Match(text, @"^\s*CREATE\s+PROC(?:EDURE)?\s+(?:\[?dbo\]?\.)?\[?(\w+)\]?\s*(.*?)\s+AS\s+(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (prozedur.Success)
            {
                _SpeichereProzedur(prozedur.Groups[1].Value, prozedur.Groups[2].Value, prozedur.Groups[3].Value);
                return false;
            }
            if (CommandType == CommandType.StoredProcedure)
            {
                text = "exec " + text + " " + string.Join(", ", _Innen.Parameters.Select(p => p.ParameterName));
            }
            var aufruf = Regex.Match(text, @"^\s*EXEC(?:UTE)?\s+(?:\[?dbo\]?\.)?\[?(\w+)\]?\s*(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (aufruf.Success)
            {
                text = _ErsetzeAufruf(aufruf.Groups[1].Value, aufruf.Groups[2].Value);
            }
            _Innen.CommandType = CommandType.Text;
            _Innen.CommandText = TSqlUmschreiber.Umschreiben(text);
            return true;
        }

        private void _SpeichereProzedur(string name, string parameter, string rumpf)
        {
            var namen = Regex.Matches(parameter, @"@\w+").Select(m => m.Value);
            using (var befehl = new NpgsqlCommand("INSERT INTO public.mssql_prozedur VALUES (lower(@n), @p, @r) ON CONFLICT (name) DO UPDATE SET parameter = @p, rumpf = @r", _Verbindung.Innen))
            {
                befehl.Parameters.AddWithValue("n", name);
                befehl.Parameters.AddWithValue("p", string.Join(",", namen));
                befehl.Parameters.AddWithValue("r", rumpf);
                befehl.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The stored body, with each parameter of the procedure replaced by the argument at its
        /// position.
        /// </summary>
        private string _ErsetzeAufruf(string name, string argumente)
        {
            string parameter, rumpf;
            using (var befehl = new NpgsqlCommand("SELECT parameter, rumpf FROM public.mssql_prozedur WHERE name = lower(@n)", _Verbindung.Innen))
            {
                befehl.Parameters.AddWithValue("n", name);
                using (var leser = befehl.ExecuteReader())
                {
                    if (!leser.Read())
                    {
                        throw new InvalidOperationException("Unbekannte Prozedur " + name);
                    }
                    parameter = leser.GetString(0);
                    rumpf = leser.GetString(1);
                }
            }
            // A parameter without an argument stays in the body as its @name, and an argument
            // written as @p = 1 is inserted as that whole text; SQL Server binds named arguments
            // and reports a parameter that was not supplied unless it has a default.
            var namen = parameter.Split(',', StringSplitOptions.RemoveEmptyEntries);
            var werte = Regex.Split(argumente.Trim(), @",(?=(?:[^']*'[^']*')*[^']*$)").Select(x => x.Trim()).ToArray();
            return Regex.Replace(rumpf, @"@\w+", m =>
            {
                var position = Array.FindIndex(namen, n => n.Equals(m.Value, StringComparison.OrdinalIgnoreCase));
                return position >= 0 && position < werte.Length ? werte[position] : m.Value;
            });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _Innen.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

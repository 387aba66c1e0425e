/*
 * Runs free statements over an exchangeable IDbZugriff. Each call opens its own connection and
 * builds a command with the access's timeout and the given parameters. It then either hands back a
 * live reader or runs the statement and closes the connection. Unlike the mappers, it adds no
 * @Mandant parameter.
 */
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Runs a statement as it stands; the reader closes its connection when it is closed.
    /// </summary>
    public class AbfragenAusfuehrer : IAbfragenAusfuehrer
    {
        private IDbZugriff _DbZugriff;

        /// <summary>
        /// The default constructor uses DbZugriffSql directly, not DatenzugriffFabrik.
        /// </summary>
        public AbfragenAusfuehrer() : this(new DbZugriffSql())
        {
        }

        public AbfragenAusfuehrer(IDbZugriff dbZugriff)
        {
            _DbZugriff = dbZugriff;
        }

        /// <summary>
        /// Swaps the access; every later call opens its connection through the new one.
        /// </summary>
        public void Initialisiere(IDbZugriff dbZugriff)
        {
            _DbZugriff = dbZugriff;
        }

        public IDataReader ErstelleReader(ServerParameter serverParameter, string sql, IDataParameter[] parameter, CommandType commandType)
        {
            var verbindung = _DbZugriff.ErzeugeVerbindung();
            // The connection stays open after return; disposing the reader closes it, so the
            // caller has to dispose the reader.
            verbindung.Open();
            return _ErstelleBefehl(verbindung, sql, parameter, commandType).ExecuteReader(CommandBehavior.CloseConnection);
        }

        public void FuehreStatementAus(ServerParameter serverParameter, string sql, IDataParameter[] parameter)
        {
            using (var verbindung = _DbZugriff.ErzeugeVerbindung())
            {
                verbindung.Open();
                _ErstelleBefehl(verbindung, sql, parameter, CommandType.Text).ExecuteNonQuery();
            }
        }

        public IDataParameter ErzeugeParameter(string name, object wert)
        {
            return _DbZugriff.ErzeugeParameter(name, wert);
        }

        private IDbCommand _ErstelleBefehl(IDbConnection verbindung, string sql, IDataParameter[] parameter, CommandType commandType)
        {
            var befehl = verbindung.CreateCommand();
            befehl.CommandText = sql;
            befehl.CommandType = commandType;
            befehl.CommandTimeout = _DbZugriff.CommandTimeout;
            // The parameter array must not be null; an empty array gives a command without
            // parameters.
            foreach (var wert in parameter)
                befehl.Parameters.Add(wert);
            return befehl;
        }
    }
}

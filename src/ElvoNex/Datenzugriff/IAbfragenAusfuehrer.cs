/*
 * Runs statements over a swappable database access, either returning an open reader or running one
 * without a result, and creates parameters.
 */
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IAbfragenAusfuehrer
    {
        void Initialisiere(IDbZugriff dbZugriff);

        IDataReader ErstelleReader(ServerParameter serverParameter, string sql, IDataParameter[] parameter, CommandType commandType);

        void FuehreStatementAus(ServerParameter serverParameter, string sql, IDataParameter[] parameter);

        IDataParameter ErzeugeParameter(string name, object wert);
    }
}

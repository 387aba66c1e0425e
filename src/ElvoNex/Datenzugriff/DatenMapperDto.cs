using System.Collections.Generic;
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Mapper of transfer objects that are only read, by a statement of the subclass.
    /// </summary>
    public abstract class DatenMapperDto<T> : DatenMapper<T> where T : class
    {
        protected IList<T> _HoleElementeFuer(ServerParameter serverParameter, string sql, IDataParameter[] parameter = null)
        {
            return _FuehreSqlStatementAus(serverParameter, parameter ?? new IDataParameter[0], sql);
        }
    }
}

using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Mapper of the fkfi rows, with the branch and client data the file names need.
    /// </summary>
    public interface IFkfiMapper : IDatenMapper<Fkfi>
    {
        IList<Fkfi> HoleDateinamenInformationen(ServerParameter serverParameter);
    }
}

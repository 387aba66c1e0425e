using System.Collections.Generic;
using System.Collections.ObjectModel;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Mapper of the exps rows, with the latest export per branch and till.
    /// </summary>
    public interface IExpsMapper : IDatenMapper<Exps>
    {
        ObservableCollection<Exps> HoleLetzteExporte(ServerParameter serverParameter, IList<Filterkriterium> filter);
    }
}

/*
 * Contract that loads all Mans client master rows for the given server parameters.
 */
using System.Collections.ObjectModel;

namespace GlobaleDefinitionen
{
    public interface IMansService
    {
        ObservableCollection<Mans> HoleAlle(ServerParameter serverParameter);
    }
}

/*
 * Declares a WCF service contract over Taum that adds a read of current entries and a removal of
 * old daily turnovers.
 */
using System.Collections.ObjectModel;
using System.ServiceModel;

namespace GlobaleDefinitionen
{
    [ServiceContract]
    public interface ITaumService : IImplementation<Taum>
    {
        ObservableCollection<Taum> HoleAktuelleTaum(ServerParameter serverParameter);

        void LoescheAltenTagesumsaetze(ServerParameter serverParameter);
    }
}

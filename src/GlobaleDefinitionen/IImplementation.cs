using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// A service over the rows of type T: load, save and delete, also by filter.
    /// </summary>
    public interface IImplementation<T>
    {
        ObservableCollection<T> HoleAlle(ServerParameter serverParameter);

        ObservableCollection<T> HoleAlleFuerFilter(ServerParameter serverParameter, IList<Filterkriterium> filter);

        void Speichere(ServerParameter serverParameter, T element);

        void SpeichereListe(ServerParameter serverParameter, IList<T> elemente);

        void Loesche(ServerParameter serverParameter, T element);

        void LoescheFuerFilter(ServerParameter serverParameter, IList<Filterkriterium> filter);
    }
}

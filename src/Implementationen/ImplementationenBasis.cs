using System.Collections.Generic;
using System.Collections.ObjectModel;
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;

namespace Implementationen
{
    /// <summary>
    /// Base of the services: every call goes to the mapper of the rows.
    /// </summary>
    public abstract class ImplementationenBasis<T, TMapper> : IImplementation<T>
        where TMapper : IDatenMapper<T>
    {
        protected TMapper Mapper { get; private set; }

        protected IDbSessionFactory SessionFactory { get; private set; }

        protected ImplementationenBasis(TMapper mapper)
        {
            Mapper = mapper;
        }

        protected ImplementationenBasis(TMapper mapper, IDbSessionFactory sessionFactory)
            : this(mapper)
        {
            SessionFactory = sessionFactory;
        }

        public ObservableCollection<T> HoleAlle(ServerParameter serverParameter)
        {
            return Mapper.HoleAlle(serverParameter);
        }

        public virtual ObservableCollection<T> HoleAlleFuerFilter(ServerParameter serverParameter, IList<Filterkriterium> filter)
        {
            return Mapper.HoleAlleFuerFilter(serverParameter, filter);
        }

        public void Speichere(ServerParameter serverParameter, T element)
        {
            Mapper.Speichere(serverParameter, element);
        }

        public void SpeichereListe(ServerParameter serverParameter, IList<T> elemente)
        {
            Mapper.SpeichereListe(serverParameter, elemente);
        }

        public void Loesche(ServerParameter serverParameter, T element)
        {
            Mapper.Loesche(serverParameter, element);
        }

        public void LoescheFuerFilter(ServerParameter serverParameter, IList<Filterkriterium> filter)
        {
            Mapper.LoescheFuerFilter(serverParameter, filter);
        }
    }
}

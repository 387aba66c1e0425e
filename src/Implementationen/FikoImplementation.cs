/*
 * Offers Fiko records as a service by passing a mapper, and if given a session factory, to
 * ImplementationenBasis; the parameterless constructor creates a new FikoMapper.
 */
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;

namespace Implementationen
{
    public class FikoImplementation : ImplementationenBasis<Fiko, IFikoMapper>, IFikoService, IImplementation<Fiko>
    {
        public FikoImplementation()
            : base(new FikoMapper())
        {
        }

        public FikoImplementation(IFikoMapper mapper)
            : base(mapper)
        {
        }

        public FikoImplementation(IFikoMapper mapper, IDbSessionFactory sessionFactory)
            : base(mapper, sessionFactory)
        {
        }
    }
}

/*
 * Offers Fifk records as a service by passing a mapper, and if given a session factory, to
 * ImplementationenBasis; the parameterless constructor creates a new FifkMapper.
 */
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;

namespace Implementationen
{
    public class FifkImplementation : ImplementationenBasis<Fifk, IFifkMapper>, IFifkService, IImplementation<Fifk>
    {
        public FifkImplementation()
            : base(new FifkMapper())
        {
        }

        public FifkImplementation(IFifkMapper mapper)
            : base(mapper)
        {
        }

        public FifkImplementation(IFifkMapper mapper, IDbSessionFactory sessionFactory)
            : base(mapper, sessionFactory)
        {
        }
    }
}

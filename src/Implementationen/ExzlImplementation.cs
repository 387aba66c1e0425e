/*
 * Data service for Exzl records whose behavior comes entirely from the generic base; the
 * constructors only choose the mapper, by default from DatenMapperFabrik, and optionally a session
 * factory.
 */
using GlobaleDefinitionen;
using ElvoNex.Datenzugriff;
using ElvoNex.Datenzugriff.Export;

namespace Implementationen
{
    public class ExzlImplementation : ImplementationenBasis<Exzl, IExzlMapper>, IExzlService
    {
        public ExzlImplementation() : base(DatenMapperFabrik.Erzeuge<IExzlMapper>())
        {
        }

        public ExzlImplementation(IExzlMapper mapper) : base(mapper)
        {
        }

        public ExzlImplementation(IExzlMapper mapper, IDbSessionFactory sessionFactory) : base(mapper, sessionFactory)
        {
        }
    }
}

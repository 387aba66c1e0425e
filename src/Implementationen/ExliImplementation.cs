/*
 * Data service for Exli records whose behavior comes entirely from the generic base; the
 * constructors only choose the mapper, by default from DatenMapperFabrik, and optionally a session
 * factory.
 */
using GlobaleDefinitionen;
using ElvoNex.Datenzugriff;
using ElvoNex.Datenzugriff.Export;

namespace Implementationen
{
    public class ExliImplementation : ImplementationenBasis<Exli, IExliMapper>, IExliService
    {
        public ExliImplementation() : base(DatenMapperFabrik.Erzeuge<IExliMapper>())
        {
        }

        public ExliImplementation(IExliMapper mapper) : base(mapper)
        {
        }

        public ExliImplementation(IExliMapper mapper, IDbSessionFactory sessionFactory) : base(mapper, sessionFactory)
        {
        }
    }
}

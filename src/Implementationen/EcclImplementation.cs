/*
 * Data service for Eccl rows. All querying, including HoleAlleFuerFilter used by the BRINENEX
 * file-name builder, comes from the base class; the constructors only choose the mapper and the
 * session factory.
 */
using ElvoNex.Datenzugriff;
using ElvoNex.Datenzugriff.Export;
using GlobaleDefinitionen;

namespace Implementationen
{
    public class EcclImplementation : ImplementationenBasis<Eccl, IEcclMapper>, IEcclService, IImplementation<Eccl>
    {
        public EcclImplementation() : base(DatenMapperFabrik.Erzeuge<IEcclMapper>())
        {
        }

        public EcclImplementation(IEcclMapper mapper) : base(mapper)
        {
        }

        public EcclImplementation(IEcclMapper mapper, IDbSessionFactory sessionFactory) : base(mapper, sessionFactory)
        {
        }
    }
}

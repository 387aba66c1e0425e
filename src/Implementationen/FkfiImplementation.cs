/*
 * Reads file name information records through the mapper; a failure is logged and gives an empty
 * list.
 */
using System.Collections.Generic;
using System.ServiceModel;
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;
using Implementationen;

namespace Implementationen
{
    public class FkfiImplementation : ImplementationenBasis<Fkfi, IFkfiMapper>, IFkfiService
    {
        #region Konstruktoren

        public FkfiImplementation() : base(new FkfiMapper())
        {
        }

        public FkfiImplementation(IFkfiMapper mapper) : base(mapper)
        {
        }

        public FkfiImplementation(IFkfiMapper mapper, IDbSessionFactory sessionFactory) : base(mapper, sessionFactory)
        {
        }

        #endregion Konstruktoren

        #region Public Methoden

        /// <summary>
        /// With ImpersonationOption.Allowed, WCF runs this operation under the caller's identity
        /// only when impersonation is requested by configuration or the client.
        /// </summary>
        [OperationBehavior(Impersonation = ImpersonationOption.Allowed)]
        public IList<Fkfi> HoleDateinamenInformationen(ServerParameter serverParameter)
        {
            try
            {
                return Mapper.HoleDateinamenInformationen(serverParameter);
            }
            catch (System.Exception ex)
            {
                ElvoNex.LogSchreiber.SchreibeException(ex, serverParameter.UserId, "IPOS");
            }

            // Reached only after a logged exception, so an empty list may mean either no records
            // or an error.
            return new List<Fkfi>();
        }

        #endregion Public Methoden
    }
}

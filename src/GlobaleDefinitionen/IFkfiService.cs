/*
 * Declares a WCF service contract over Fkfi with one read that returns Fkfi items for the given
 * server parameters.
 */
using System.Collections.Generic;
using System.ServiceModel;

namespace GlobaleDefinitionen
{
    [ServiceContract]
    public interface IFkfiService : IImplementation<Fkfi>
    {
        [OperationBehavior(Impersonation = ImpersonationOption.Allowed)]
        IList<Fkfi> HoleDateinamenInformationen(ServerParameter serverParameter);
    }
}

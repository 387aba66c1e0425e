/*
 * Contract for listing Edem targets of a format; EdemImplementation keeps only targets with a
 * server.
 */
using System.Collections.Generic;
using GlobaleDefinitionen;

namespace Implementationen.EDI
{
    public interface IEdemService
    {
        IList<Edem> ErmittleFtpDatenFuer(ServerParameter serverParameter, string edemFormat);
    }
}

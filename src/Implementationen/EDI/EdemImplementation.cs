/*
 * Edem target service built on the generic mapper service, adding lookups by format and by target
 * number, both through HoleAlleFuerFilter.
 */
using System.Collections.Generic;
using System.Linq;
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;

namespace Implementationen.EDI
{
    /// <summary>
    /// Service over the upload targets.
    /// </summary>
    public class EdemImplementation : ImplementationenBasis<Edem, EdemMapper>, IEdemService
    {
        public EdemImplementation()
            : base(new EdemMapper())
        {
        }

        /// <summary>
        /// The targets of a format that name a server.
        /// </summary>
        public IList<Edem> ErmittleFtpDatenFuer(ServerParameter serverParameter, string edemFormat)
        {
            var filter = Filterkriterium.FilterkriterienFuer(Filtertyp.Und, Operator.Gleich, "edem_format", edemFormat);
            // Rows without a first server name are dropped, so a caller that takes FirstOrDefault
            // gets a target that has a server, or null.
            return HoleAlleFuerFilter(serverParameter, filter).Where(x => !string.IsNullOrEmpty(x.edem_Server1)).ToList();
        }

        public Edem HoleFuer(ServerParameter serverParameter, decimal edemEdem)
        {
            var filter = Filterkriterium.FilterkriterienFuer(Filtertyp.Und, Operator.Gleich, "edem_edem", edemEdem);
            // If several rows share the number, the first one the mapper returns wins; no match
            // gives null.
            return HoleAlleFuerFilter(serverParameter, filter).FirstOrDefault();
        }
    }
}

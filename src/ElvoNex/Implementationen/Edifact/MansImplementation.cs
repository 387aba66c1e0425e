/*
 * Exposes the client master rows through the shared service base, which reads them with a new
 * MansMapper.
 */
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;
using Implementationen;

namespace ElvoNex.Implementationen.Edifact
{
    /// <summary>
    /// Service over the client master.
    /// </summary>
    public class MansImplementation : ImplementationenBasis<Mans, MansMapper>, IMansService
    {
        public MansImplementation()
            : base(new MansMapper())
        {
        }
    }
}

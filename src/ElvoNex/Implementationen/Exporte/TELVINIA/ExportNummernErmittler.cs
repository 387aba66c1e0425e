/*
 * Export number lookup of the base class, bound to a new ExloImplementation.
 */
using ElvoNex.Implementationen.Edifact;

namespace ElvoNex.Implementationen.Exporte.TELVINIA
{
    public class ExportNummernErmittler : ExportNummernErmittlerBasis
    {
        public ExportNummernErmittler()
            : base(new ExloImplementation())
        {
        }
    }
}

using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;

namespace Implementationen
{
    /// <summary>
    /// Service over the export scripts.
    /// </summary>
    public class ScriImplementation : ImplementationenBasis<Scri, ScriMapper>, IScriService
    {
        public ScriImplementation()
            : base(new ScriMapper())
        {
        }
    }
}

using ElvoNex.Datenzugriff;
using Implementationen;

namespace ElvoNex.Implementationen.Exporte.BRINENEX.InventoryReport
{
    /// <summary>
    /// Builds BRINENEX file names for inventory reports; the four placeholders are filled by the base
    /// class.
    /// </summary>
    public class DateinamenErsteller 
        : DateinamenErstellerBrinenexBasis
    {
        public DateinamenErsteller()
            : this(new EcclImplementation())
        {
        }

        protected DateinamenErsteller(IEcclService ecclService)
            : base(ecclService)
        {
            _Format = "{0}_{1}_{2}_INVRPT_{3}.EDI";
        }
    }
}

/*
 * Supplies the INVRPTU file-name pattern; the parameterless constructor uses the database-backed
 * Eccl lookup.
 */
using Implementationen;

namespace ElvoNex.Implementationen.Exporte.BRINENEX.InventoryUReport
{
    public class DateinamenErsteller :DateinamenErstellerBrinenexBasis
    {
        public DateinamenErsteller() : this(new EcclImplementation())
        {
        }

        protected DateinamenErsteller(Datenzugriff.IEcclService ecclService) : base(ecclService)
        {
            // The base class fills the four placeholders with client, Eccl id, file number and
            // timestamp.
            _Format = "{0}_{1}_{2}_INVRPTU_{3}.EDI";
        }
    }
}

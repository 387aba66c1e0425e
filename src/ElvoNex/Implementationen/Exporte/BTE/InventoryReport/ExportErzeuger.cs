/*
 * Runs the BRINENEX inventory report export with BRINENEX's report and numbering, but with a
 * private file name builder.
 */
using ElvoNex.Implementationen.Edifact;
using GlobaleDefinitionen;
using Implementationen;

namespace ElvoNex.Implementationen.Exporte.BTE.InventoryReport
{
    /// <summary>
    /// BTE shares BRINENEX's report shape; its file names start with "BTE_".
    /// </summary>
    public class ExportErzeuger : BRINENEX.InventoryReport.ExportErzeuger
    {
        public ExportErzeuger()
            : base(new MansImplementation(), new ExloImplementation(), Fabriken.BasisFabrik().Erzeuge<IDateiSchreiber>(),
                   new BRINENEX.InventoryReport.Report(), new BRINENEX.ExportNummernErmittler(), new DateinamenErsteller())
        {
        }

        /// <summary>
        /// Nested, so only this exporter uses the prefixed names.
        /// </summary>
        private class DateinamenErsteller : BRINENEX.InventoryReport.DateinamenErsteller
        {
            public DateinamenErsteller()
                : base(new EcclImplementation())
            {
                // Runs after the base constructor has set the format, so the result is
                // "BTE_{0}_{1}_{2}_INVRPT_{3}.EDI".
                _Format = "BTE_" + _Format;
            }
        }
    }
}

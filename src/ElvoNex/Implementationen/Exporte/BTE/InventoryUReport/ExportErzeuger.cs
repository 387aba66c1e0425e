/*
 * Runs the BRINENEX InventoryUReport export with BRINENEX's report and numbering, but with a
 * private file name builder.
 */
using ElvoNex.Implementationen.Edifact;
using GlobaleDefinitionen;
using Implementationen;

namespace ElvoNex.Implementationen.Exporte.BTE.InventoryUReport
{
    /// <summary>
    /// BTE shares BRINENEX's report shape; its file names start with "BTE_".
    /// </summary>
    public class ExportErzeuger : BRINENEX.InventoryUReport.ExportErzeuger
    {
        public ExportErzeuger()
            : base(new MansImplementation(), new ExloImplementation(), Fabriken.BasisFabrik().Erzeuge<IDateiSchreiber>(),
                   new BRINENEX.InventoryUReport.Report(), new BRINENEX.ExportNummernErmittler(), new DateinamenErsteller())
        {
        }

        /// <summary>
        /// Nested, so only this exporter uses the prefixed names.
        /// </summary>
        private class DateinamenErsteller : BRINENEX.InventoryUReport.DateinamenErsteller
        {
            public DateinamenErsteller()
                : base(new EcclImplementation())
            {
                // Runs after the base constructor has set _Format, so the prefix goes in front of
                // the BRINENEX pattern.
                _Format = "BTE_" + _Format;
            }
        }
    }
}

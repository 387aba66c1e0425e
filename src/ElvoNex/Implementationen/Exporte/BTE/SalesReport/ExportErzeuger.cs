/*
 * Runs the BRINENEX sales report export with BRINENEX's report and numbering, but with a private
 * file name builder.
 */
using ElvoNex.Implementationen.Edifact;
using GlobaleDefinitionen;
using Implementationen;

namespace ElvoNex.Implementationen.Exporte.BTE.SalesReport
{
    /// <summary>
    /// BTE shares BRINENEX's report shape; its file names start with "BTE_".
    /// </summary>
    public class ExportErzeuger : BRINENEX.SalesReport.ExportErzeuger
    {
        public ExportErzeuger()
            : base(new MansImplementation(), new ExloImplementation(), Fabriken.BasisFabrik().Erzeuge<IDateiSchreiber>(),
                   new BRINENEX.SalesReport.Report(), new BRINENEX.ExportNummernErmittler(), new DateinamenErsteller())
        {
        }

        /// <summary>
        /// Nested, so only this exporter uses the prefixed names.
        /// </summary>
        private class DateinamenErsteller : BRINENEX.SalesReport.DateinamenErsteller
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

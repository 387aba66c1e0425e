/*
 * Wires the inventory transfer report's collaborators into ExportAuswertungsdatenErzeugerBasis.
 */
using ElvoNex.Implementationen.Edifact;
using GlobaleDefinitionen;
using Implementationen;

namespace ElvoNex.Implementationen.Exporte.BRINENEX.InventoryUReport
{
    public class ExportErzeuger : ExportAuswertungsdatenErzeugerBasis
    {
        /// <summary>
        /// Builds concrete services, including this folder's Report and DateinamenErsteller, and
        /// takes the file writer from the basic factory; the other constructor accepts replacements
        /// for each one.
        /// </summary>
        public ExportErzeuger()
            : base(
                new MansImplementation(), new ExloImplementation(),
                Fabriken.BasisFabrik().Erzeuge<IDateiSchreiber>(), new Report(),
                new ExportNummernErmittler(), new DateinamenErsteller())
        {
        }

        public ExportErzeuger(IMansService mansService, IExloService exloService, IDateiSchreiber dateiSchreiber, IReport report, IExportNummernErmittler exportNummernErmittler, IDateinamenErsteller dateinamenErsteller)
            : base(mansService, exloService, dateiSchreiber, report, exportNummernErmittler, dateinamenErsteller)
        {
        }
    }
}

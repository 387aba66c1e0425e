/*
 * Inventory report exporter: the shared EDIFACT export steps run with this folder's Report,
 * ExportNummernErmittler and DateinamenErsteller.
 */
using ElvoNex.Implementationen.Edifact;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte.BRINENEX.InventoryReport
{
    public class ExportErzeuger
      : ExportAuswertungsdatenErzeugerBasis
    {
        /// <summary>
        /// The parameterless constructor creates its own collaborators and takes the file writer
        /// from the basis factory.
        /// </summary>
        public ExportErzeuger()
            : base(new MansImplementation(),
                   new ExloImplementation(),
                   Fabriken.BasisFabrik().Erzeuge<IDateiSchreiber>(),
                   new Report(),
                   new ExportNummernErmittler(),
                   new DateinamenErsteller())
        {
        }

        /// <summary>
        /// Lets subclasses and callers supply every collaborator, which is how the BTE exporters
        /// swap in their own file name builder.
        /// </summary>
        public ExportErzeuger(IMansService mansService, 
                              IExloService exloService, 
                              IDateiSchreiber dateiSchreiber, 
                              IReport report,
                              IExportNummernErmittler exportNummernErmittler,
                              IDateinamenErsteller dateinamenErsteller) 
            : base(mansService, exloService, dateiSchreiber, report, exportNummernErmittler, dateinamenErsteller)
        {
        }
    }
}

using ElvoNex.Implementationen.Edifact;
using GlobaleDefinitionen;
using Implementationen;

namespace ElvoNex.Implementationen.Exporte.BRINENEX.SalesReport
{
    /// <summary>
    /// Export creator for the BRINENEX sales report. It only chooses the services, writer, report and
    /// naming helpers handed to the shared base class.
    /// </summary>
    public class ExportErzeuger : ExportAuswertungsdatenErzeugerBasis
    {
        /// <summary>
        /// The default constructor builds concrete implementations. The writer comes from the base
        /// factory.
        /// </summary>
        public ExportErzeuger() : 
            base(
                new MansImplementation(), 
                new ExloImplementation(), 
                Fabriken.BasisFabrik().Erzeuge<IDateiSchreiber>(), 
                new Report(),
                new ExportNummernErmittler(), 
                new DateinamenErsteller())
        {
        }

        /// <summary>
        /// This constructor takes every collaborator as an argument, so they can be replaced.
        /// </summary>
        public ExportErzeuger(IMansService mansService, IExloService exloService, IDateiSchreiber dateiSchreiber, 
            IReport report, IExportNummernErmittler exportNummernErmittler, IDateinamenErsteller dateinamenErsteller) : 
                base(mansService, exloService, dateiSchreiber, report, exportNummernErmittler, dateinamenErsteller)
        {
        }
    }
}

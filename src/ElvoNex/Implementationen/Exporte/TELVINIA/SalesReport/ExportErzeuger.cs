/*
 * Export generator for sales reports that passes its collaborators to the base class. One
 * constructor wires defaults; the other accepts every service for injection.
 */
using Implementationen;
using GlobaleDefinitionen;
using ElvoNex.Implementationen.Edifact;

namespace ElvoNex.Implementationen.Exporte.TELVINIA.SalesReport
{
    public class ExportErzeuger : ExportAuswertungsdatenErzeugerBasis
    {
        /// <summary>
        /// Default wiring: this namespace's Report and DateinamenErsteller, with the file writer
        /// resolved from the base factory.
        /// </summary>
        public ExportErzeuger() : base(new MansImplementation(), new ExloImplementation(), Fabriken.BasisFabrik().Erzeuge<IDateiSchreiber>(), new Report(), new ExportNummernErmittler(), new DateinamenErsteller())
        {
        }

        public ExportErzeuger(IMansService mansService, IExloService exloService, IDateiSchreiber dateiSchreiber, IReport report, IExportNummernErmittler exportNummernErmittler, IDateinamenErsteller dateinamenErsteller) : base(mansService, exloService, dateiSchreiber, report, exportNummernErmittler, dateinamenErsteller)
        {
        }
    }
}

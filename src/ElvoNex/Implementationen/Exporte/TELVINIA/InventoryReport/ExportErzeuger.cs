/*
 * Assembles the inventory export from the base class with fixed collaborators: Report,
 * ExportNummernErmittler, DateinamenErsteller and a factory-made IDateiSchreiber.
 */
using ElvoNex.Implementationen.Edifact;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte.TELVINIA.InventoryReport
{
    public class ExportErzeuger : ExportAuswertungsdatenErzeugerBasis
    {
        public ExportErzeuger()
            : base(new MansImplementation(), new ExloImplementation(), Fabriken.BasisFabrik().Erzeuge<IDateiSchreiber>(), new Report(), new ExportNummernErmittler(), new DateinamenErsteller())
        {
        }
    }
}

/*
 * Assembles the DalrivexPanel sales report export by passing a fixed set of collaborators to
 * DalrivexPanelDatenErzeugerBasis, which does the work with them. The default constructor builds
 * the numbering helper from the parent namespace and the file name creator from this namespace. It
 * takes the file writer, CSV creator and zipper from the factories. The ExportNummernErmittler
 * built this way starts with its export group set to DalrivexPanel.
 */
using ElvoNex.Implementationen.Exporte.Implementationen.DalrivexPanel;
using GlobaleDefinitionen;
using Implementationen;
using ElvoNex.Implementationen.Edifact;

namespace ElvoNex.Implementationen.Exporte.DalrivexPanel.SalesReport
{
  public class ExportErzeuger : DalrivexPanelDatenErzeugerBasis
  {
    /// <summary>
    /// Default wiring for the sales report: DalrivexPanel numbering and sales report file names.
    /// </summary>
    public ExportErzeuger()
      : this(new MansImplementation(),
             new ExloImplementation(),
             Fabriken.BasisFabrik().Erzeuge<IDateiSchreiber>(),
             new DalrivexPanelExportWandler(),
             Fabriken.ExportFabrik().Erzeuge<ICsvDateiErsteller<DalrivexPanelArtikelCsv>>(),
             new ExportNummernErmittler(),
             new DateinamenErsteller(),
             Fabriken.BasisFabrik().Erzeuge<IDateiZipper>())
    {
    }

    /// <summary>
    /// Passes every collaborator to the base unchanged and in the same order, so a caller can
    /// substitute any of them.
    /// </summary>
    public ExportErzeuger(IMansService                         mansService,
                          IExloService                         exloService,
                          IDateiSchreiber                      dateiSchreiber,
                          IDalrivexPanelArtikelCsvWandler          dalrivexPanelArtikelCsvWandler,
                          ICsvDateiErsteller<DalrivexPanelArtikelCsv> csvDateiErsteller,
                          IExportNummernErmittler              exportNummernErmittler,
                          IDateinamenErsteller                 dateinamenErsteller,
                          IDateiZipper                         dateiZipper)
      : base(mansService,
             exloService,
             dateiSchreiber,
             dalrivexPanelArtikelCsvWandler,
             csvDateiErsteller,
             exportNummernErmittler,
             dateinamenErsteller,
             dateiZipper)
    {
    }
  }
}

/*
 * Supplies the four-placeholder CSV file name format that the DalrivexPanel base class fills in
 * for inventory report files.
 */
using ElvoNex.Implementationen.Exporte.Implementationen.DalrivexPanel;
using JetBrains.Annotations;

namespace ElvoNex.Implementationen.Exporte.DalrivexPanel.InventoryReport
{
  [UsedImplicitly]
  public class DateinamenErsteller : DateinamenErstellerDalrivexPanelBasis
  {
    public DateinamenErsteller()
    {
      _Format = "{0}_{1}_{2}_{3}.csv";
    }
  }
}

using ElvoNex.Implementationen.Edifact;
using ElvoNex.Implementationen.Exporte.Implementationen;
using JetBrains.Annotations;

namespace ElvoNex.Implementationen.Exporte.DalrivexPanel
{
  [PublicAPI]
  public class ExportNummernErmittler : ExportNummernErmittlerBasis
  {
    public ExportNummernErmittler() : this(new ExloImplementation())
    {
    }

    public ExportNummernErmittler(IExloService exloImplementation) : base(exloImplementation)
    {
      // Fixes the export group to the DalrivexPanel value; each public Ermittle call overwrites it
      // with the group passed in.
      _Exportgruppe = ExportGruppen.DalrivexPanel.ToString();
    }
  }
}

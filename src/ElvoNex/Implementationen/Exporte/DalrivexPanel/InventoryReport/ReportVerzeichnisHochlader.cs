/*
 * Configures the shared directory uploader for inventory report files by setting its EDEM format
 * value and allowing repeated uploads; all other behaviour comes from VerzeichnisHochladerBasis
 * and the collaborators passed to it.
 */
using GlobaleDefinitionen;
using Implementationen;
using Implementationen.EDI;
using JetBrains.Annotations;

namespace ElvoNex.Implementationen.Exporte.DalrivexPanel.InventoryReport
{
  [UsedImplicitly]
  public class ReportVerzeichnisHochlader : VerzeichnisHochladerBasis
  {
    public ReportVerzeichnisHochlader()
    {
    }

    public ReportVerzeichnisHochlader(IVerzeichnisBasisOperationen verzeichnisBasisOperationen, IDateiHochlader dateiHochlader,
                                      IEdemService edemService)
      : base(verzeichnisBasisOperationen, dateiHochlader, edemService)
    {
    }

    protected override void _SetzeEdemFormat()
    {
      _DarfMehrfachHochgeladenWerden = true;
      _EdemFormat                    = "ANWRINVRPT";
    }
  }
}

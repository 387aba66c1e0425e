
/*
 * Uploads the ZukunftPreise export folder through the shared directory uploader base. It sets
 * _EdemFormat to ZPREISEXP and allows the same file to be uploaded more than once.
 */
using Implementationen;
using Implementationen.EDI;

using GlobaleDefinitionen;



namespace ElvoNex.Implementationen.Exporte
{
  public interface IZukunftPreiseVerzeichnisHochlader
    : IVerzeichnisHochlader
  {
  }


  public class ZukunftPreiseVerzeichnisHochlader
      : VerzeichnisHochladerBasis, IZukunftPreiseVerzeichnisHochlader
  {
    public ZukunftPreiseVerzeichnisHochlader()
    {
    }

    public ZukunftPreiseVerzeichnisHochlader(IVerzeichnisBasisOperationen verzeichnisBasisOperationen,
                                                      IDateiHochlader dateiHochlader,
                                                      IEdemService edemService)
      : base(verzeichnisBasisOperationen, dateiHochlader, edemService)
    {
    }

    /// <summary>
    /// Both values are set in this override; ZPREISEXP matches the folder name that
    /// ZukunftPreiseExportDateinamenErsteller appends to the transfer path.
    /// </summary>
    protected override void _SetzeEdemFormat()
    {
      _DarfMehrfachHochgeladenWerden = true;
      _EdemFormat = "ZPREISEXP";
    }
  }
}

/*
 * Uploads a directory for inventory reports. All upload work is inherited, and this subclass only
 * overrides _SetzeEdemFormat to set the format name ECCINVRPT. The constructors either use the
 * base defaults or pass the given services through.
 */
using GlobaleDefinitionen;
using Implementationen;
using Implementationen.EDI;

namespace ElvoNex.Implementationen.Exporte.BRINENEX.InventoryReport
{
	public class ReportVerzeichnisHochlader : VerzeichnisHochladerBasis
	{
		public ReportVerzeichnisHochlader()
		{
		}

		public ReportVerzeichnisHochlader(IVerzeichnisBasisOperationen verzeichnisBasisOperationen, IDateiHochlader dateiHochlader, IEdemService edemImplementation) :
			base(verzeichnisBasisOperationen, dateiHochlader, edemImplementation)
		{
		}

		protected override void _SetzeEdemFormat()
		{
			_EdemFormat = "ECCINVRPT";
		}
	}
}

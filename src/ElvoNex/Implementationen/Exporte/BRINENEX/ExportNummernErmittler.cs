/*
 * Ties the shared export-number logic of the base class to the Brinenex export group, by default
 * over a new ExloImplementation service.
 */
using ElvoNex.Implementationen.Edifact;
using ElvoNex.Implementationen.Exporte.Implementationen;

namespace ElvoNex.Implementationen.Exporte.BRINENEX
{
	public class ExportNummernErmittler : ExportNummernErmittlerBasis
	{
		public ExportNummernErmittler()
			: this(new ExloImplementation())
		{
		}

		public ExportNummernErmittler(IExloService exloImplementation)
			: base(exloImplementation)
		{
			_Exportgruppe = ExportGruppen.Brinenex.ToString();
		}
	}
}

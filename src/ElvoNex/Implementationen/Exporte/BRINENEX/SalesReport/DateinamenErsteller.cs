/*
 * Gives the Brinenex file-name base a sales-report name format with four placeholders, by default
 * over a new EcclImplementation.
 */
using ElvoNex.Datenzugriff;
using Implementationen;

namespace ElvoNex.Implementationen.Exporte.BRINENEX.SalesReport
{
	public class DateinamenErsteller : DateinamenErstellerBrinenexBasis
	{
		public DateinamenErsteller()
			: this(new EcclImplementation())
		{
		}

		protected DateinamenErsteller(IEcclService ecclService)
			: base(ecclService)
		{
			_Format = "{0}_{1}_{2}_SLSRPT_{3}.EDI";
		}
	}
}

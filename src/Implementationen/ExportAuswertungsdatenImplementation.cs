/*
 * Fetches booking rows for the sales, inventory and transfer reports by passing filters and export
 * data straight to the mapper. Each public method delegates to a private one that wraps the mapper
 * call. That wrapper writes any exception to the log under the user's id with the source tag IPOS
 * and rethrows it. The constructors take the mapper from DatenMapperFabrik, accept a given mapper,
 * or accept a mapper together with a session factory for the base class.
 */
using System.Collections.Generic;
using ElvoNex.Datenzugriff;
using ElvoNex.Datenzugriff.Export;
using GlobaleDefinitionen;

namespace Implementationen
{
	public class ExportAuswertungsdatenImplementation : ImplementationenBasis<ExportAuswertungsdaten, IExportAuswertungsdatenMapper>, IExportAuswertungsdatenService
	{
		/// <summary>
		/// Without arguments, the mapper is created through DatenMapperFabrik for the
		/// IExportAuswertungsdatenMapper interface.
		/// </summary>
		public ExportAuswertungsdatenImplementation() :
			base(DatenMapperFabrik.Erzeuge<IExportAuswertungsdatenMapper>())
		{
		}

		public ExportAuswertungsdatenImplementation(IExportAuswertungsdatenMapper mapper) :
			base(mapper)
		{
		}

		/// <summary>
		/// Passes the session factory on to the base class together with the mapper.
		/// </summary>
		public ExportAuswertungsdatenImplementation(IExportAuswertungsdatenMapper mapper, IDbSessionFactory sessionFactory) :
			base(mapper, sessionFactory)
		{
		}


		/// <summary>
		/// Only the sales report takes start values; the two inventory queries receive just filters
		/// and the export definition.
		/// </summary>
		public IList<ExportAuswertungsdaten> HoleDatenFuerSalesReport(ServerParameter parameter, IList<Filterkriterium> filter, Exli export, Exlo startwerte)
		{
			return _HoleDatenFuerSalesReport(parameter, filter, export, startwerte);
		}

		public IList<ExportAuswertungsdaten> HoleDatenFuerInventoryReport(ServerParameter parameter, IList<Filterkriterium> filter, Exli export)
		{
			return _HoleDatenFuerInventoryReport(parameter, filter, export);
		}

		public IList<ExportAuswertungsdaten> HoleDatenFuerInventoryUmlagerungReport(ServerParameter parameter, IList<Filterkriterium> filter, Exli export)
		{
			return _HoleDatenFuerInventoryUmlagerungReport(parameter, filter, export);
		}

		/// <summary>
		/// On any exception the error is logged for the user and rethrown, so callers can tell a
		/// failure from a period with no bookings.
		/// </summary>
		private IList<ExportAuswertungsdaten> _HoleDatenFuerSalesReport(ServerParameter parameter, IList<Filterkriterium> filter, Exli export, Exlo startwerte)
		{
			try
			{
				return Mapper.HoleDatenFuerSalesReport(parameter, filter, export, startwerte);
			}
			catch (System.Exception exception)
			{
				ElvoNex.LogSchreiber.SchreibeException(exception, parameter.UserId, "IPOS");
				// A bare throw rethrows the caught exception with its original stack trace, so the
				// log entry and the caller's error refer to the same failure.
				throw;
			}
		}

		/// <summary>
		/// Same rule as the sales report: errors are logged and rethrown.
		/// </summary>
		private IList<ExportAuswertungsdaten> _HoleDatenFuerInventoryReport(ServerParameter parameter, IList<Filterkriterium> filter, Exli export)
		{
			try
			{
				return Mapper.HoleDatenFuerInventoryReport(parameter, filter, export);
			}
			catch (System.Exception exception)
			{
				ElvoNex.LogSchreiber.SchreibeException(exception, parameter.UserId, "IPOS");
				// After logging, the exception still reaches the caller, so no empty list is
				// returned on failure.
				throw;
			}
		}

		/// <summary>
		/// Same rule for transfer data: errors are logged and reach the caller.
		/// </summary>
		private IList<ExportAuswertungsdaten> _HoleDatenFuerInventoryUmlagerungReport(ServerParameter parameter, IList<Filterkriterium> filter, Exli export)
		{
			try
			{
				return Mapper.HoleDatenFuerInventoryUmlagerungReport(parameter, filter, export);
			}
			catch (System.Exception exception)
			{
				ElvoNex.LogSchreiber.SchreibeException(exception, parameter.UserId, "IPOS");
				// As with the other two queries, a failed mapper call is logged once here and then
				// propagated.
				throw;
			}
		}
	}
}

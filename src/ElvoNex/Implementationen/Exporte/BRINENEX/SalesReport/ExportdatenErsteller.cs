/*
 * Collects the bookings for a sales report. ErstelleFuer stores the export and start values in
 * fields and builds the filters. The overridden _ErmittleDatenFuer then ignores its export-group
 * argument and asks the data finder for sales-report data using those fields. The override
 * therefore depends on ErstelleFuer having run first, and concurrent calls on one instance share
 * these fields.
 */
using System.Collections.Generic;
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte.BRINENEX.SalesReport
{
	public class ExportdatenErsteller : ExportdatenErstellerBasis<ExportAuswertungsdaten>
	{
		protected readonly IExportAuswertungsdatenErmittler _ExportdatenErmittler;
		private Exli _Export;
		private Exlo _Startwerte;

		/// <summary>
		/// The default filter creator comes from the export factory under the key SlsRpt.
		/// </summary>
		public ExportdatenErsteller()
			: this(new ExportAuswertungsdatenErmittler(), Fabriken.ExportFabrik().Erzeuge<IExportdatenFilterErsteller<ExportAuswertungsdaten>>("SlsRpt"))
		{
		}

		public ExportdatenErsteller(IExportAuswertungsdatenErmittler exportdatenErmittler, IExportdatenFilterErsteller<ExportAuswertungsdaten> exportdatenFilterErsteller) :
			base(exportdatenErmittler, exportdatenFilterErsteller)
		{
			_ExportdatenErmittler = exportdatenErmittler;
		}

		public override IList<ExportAuswertungsdaten> ErstelleFuer(ServerParameter parameter, Exli export, Exlo startwerte)
		{
			_Export = export;
			_Startwerte = startwerte;
			List<Filterkriterium> filter = _ErstelleFilterFuer(parameter, startwerte);
			return _ErmittleDatenFuer(parameter, filter, export.exli_exportgruppe);
		}

		protected override IList<ExportAuswertungsdaten> _ErmittleDatenFuer(ServerParameter parameter, List<Filterkriterium> filter, string exliExportgruppe)
		{
			return _ExportdatenErmittler.ErmittleSalesReportDatenFuer(parameter, filter, _Export, _Startwerte);
		}
	}
}

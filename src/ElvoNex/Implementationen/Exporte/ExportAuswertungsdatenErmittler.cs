using System.Collections.Generic;
using System.ServiceModel;
using ElvoNex.Datenzugriff;
using ElvoNex.Datenzugriff.Export;
using GlobaleDefinitionen;
using Implementationen;

// ReSharper disable once CheckNamespace
namespace ElvoNex.Implementationen.Exporte
{
    /// <summary>
    /// Reads report data for generic exports. Data access errors are logged and passed on to the
    /// caller.
    /// </summary>
    public class ExportAuswertungsdatenErmittler : ExportdatenErmittlerBasis<ExportAuswertungsdaten>,IExportAuswertungsdatenErmittler
    {
        #region Felder

        private readonly IExportAuswertungsdatenService _AuswertungsdatenService;

        #endregion Felder

        #region Konstruktoren

        public ExportAuswertungsdatenErmittler()
            : this(new ExportAuswertungsdatenImplementation())
        {
            
        }

        public ExportAuswertungsdatenErmittler(IExportAuswertungsdatenService auswertungsdatenService)
        {
            _AuswertungsdatenService = auswertungsdatenService;
        }

        #endregion Konstruktoren

        #region Public Methoden

        /// <summary>
        /// Throws on invalid arguments through the base class check. Errors from the data service
        /// are logged and rethrown.
        /// </summary>
        public IList<ExportAuswertungsdaten> ErmittleSalesReportDatenFuer(ServerParameter serverParameter,
            IList<Filterkriterium> filter, Exli export, Exlo startwerte)
        {
            _PruefeParameter(serverParameter, filter, export);
            return _ErmittleSalesReportDaten(serverParameter, filter, export, startwerte);
        }

        /// <summary>
        /// The start values are passed to the data service unchanged.
        /// </summary>
        private IList<ExportAuswertungsdaten> _ErmittleSalesReportDaten(ServerParameter parameter,
                                                                        IList<Filterkriterium> filter,
                                                                        Exli export,
                                                                        Exlo startwerte)
        {
            try
            {
                return _AuswertungsdatenService.HoleDatenFuerSalesReport(parameter,
                                                                         filter,
                                                                         export,
                                                                         startwerte);
            }
            catch (System.Exception ex)
            {
                LogSchreiber.SchreibeException(ex, parameter.UserId, "IPOS");
                throw;
            }
        }

        #endregion Public Methoden
        #region Protected Methoden
        /// <summary>
        /// Base class hook for the inventory report. Errors are logged and rethrown, the same as in
        /// the sales report.
        /// </summary>
        protected override IList<ExportAuswertungsdaten> _ErmittleInventoryReportDaten(ServerParameter parameter, IList<Filterkriterium> filter, Exli export)
        {
            try
            {
                return _AuswertungsdatenService.HoleDatenFuerInventoryReport(parameter, filter, export);
            }
            catch (System.Exception ex)
            {
                LogSchreiber.SchreibeException(ex, parameter.UserId, "IPOS");
                throw;
            }
        }


        /// <summary>
        /// Base class hook for the inventory transfer report. It follows the same error rule as the
        /// other hooks: log and rethrow.
        /// </summary>
        protected override IList<ExportAuswertungsdaten> _ErmittleInventoryUmlagerungReportDaten(ServerParameter parameter, IList<Filterkriterium> filter, Exli export)
        {
            try
            {
                return _AuswertungsdatenService.HoleDatenFuerInventoryUmlagerungReport(parameter, filter, export);
            }
            catch (System.Exception ex)
            {
                LogSchreiber.SchreibeException(ex, parameter.UserId, "IPOS");
                throw;
            }
        }

        #endregion Protected Methoden
    }
}

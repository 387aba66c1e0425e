/*
 * Data access for Dalrivex panel reports: each method has the mapper gather the report data and
 * write it to the given file, then hands back the mapper's Exlo. The result counts only if the
 * mapper's error list is empty; listed errors and thrown exceptions are both logged, and null is
 * returned instead.
 */
using System.Collections.Generic;
using ElvoNex.Datenzugriff;
using ElvoNex.Datenzugriff.Export;
using GlobaleDefinitionen;
using Implementationen;

namespace Implementationen
{
    public class ExportDalrivexPanelDatenImplementation : ImplementationenBasis<DalrivexPanelDaten, IExportDalrivexPanelDatenMapper>, IExportDalrivexPanelDatenService
    {
        #region Konstruktoren

        /// <summary>
        /// The mapper comes from DatenMapperFabrik rather than being created directly.
        /// </summary>
        public ExportDalrivexPanelDatenImplementation()
            : base(DatenMapperFabrik.Erzeuge<IExportDalrivexPanelDatenMapper>())
        {
        }

        public ExportDalrivexPanelDatenImplementation(IExportDalrivexPanelDatenMapper mapper)
            : base(mapper)
        {
        }

        public ExportDalrivexPanelDatenImplementation(IExportDalrivexPanelDatenMapper mapper, IDbSessionFactory sessionFactory)
            : base(mapper, sessionFactory)
        {
        }

        #endregion Konstruktoren

        #region Public Methoden

        public Exlo ErmittelUndSchreibeDatenFuerSalesReport(ServerParameter parameter, IList<Filterkriterium> filter, string gruppe, string datei)
        {
            try
            {
                var exlo = Mapper.ErmittelUndSchreibeDatenFuerSalesReport(parameter, filter, gruppe, datei);

                // The mapper reports problems through AktuelleFehlermeldungen rather than by
                // throwing, so an Exlo it returned is dropped when errors are listed.
                if (!Mapper.AktuelleFehlermeldungen.HatFehler())
                {
                    return exlo;
                }

                // The FehlerObjekt this returns is not used; the caller sees only the null below.
                ElvoNex.LogSchreiber.SchreibeLogEintragUndGebeFehlerObjektZurueck(parameter, Mapper.AktuelleFehlermeldungen);
            }
            catch (System.Exception ex)
            {
                ElvoNex.LogSchreiber.SchreibeException(ex, parameter.UserId, "IPOS");
            }

            return null;
        }

        public Exlo ErmittelUndSchreibeDatenFuerInventoryReport(ServerParameter parameter, IList<Filterkriterium> filter, string gruppe, string datei)
        {
            try
            {
                // The mapper method for this report has no "Fuer" in its name, unlike the sales
                // one.
                var exlo = Mapper.ErmittelUndSchreibeDatenInventoryReport(parameter, filter, gruppe, datei);

                if (!Mapper.AktuelleFehlermeldungen.HatFehler())
                {
                    return exlo;
                }

                ElvoNex.LogSchreiber.SchreibeLogEintragUndGebeFehlerObjektZurueck(parameter, Mapper.AktuelleFehlermeldungen);
            }
            catch (System.Exception ex)
            {
                ElvoNex.LogSchreiber.SchreibeException(ex, parameter.UserId, "IPOS");
            }

            return null;
        }

        #endregion Public Methoden
    }
}

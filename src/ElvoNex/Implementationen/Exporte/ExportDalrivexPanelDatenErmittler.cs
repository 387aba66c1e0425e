/*
 * Builds Dalrivex panel sales and inventory report files and records each run in the export log. A
 * public call first checks its arguments and clears the per-run fields, then fills client number,
 * file number, file name and message number in that order, has the data service gather the data
 * and write the file, and finally copies those numbers onto the returned Exlo and saves it. A
 * failure while preparing or writing is logged and reported as a FehlerObjekt, while bad arguments
 * throw. The per-run values live in instance fields, so concurrent calls on one instance would
 * share them.
 */
using System.Collections.Generic;
using System.Linq;
using ElvoNex.Datenzugriff.Export;
using ElvoNex.Implementationen.Edifact;
using ElvoNex.Implementationen.Exporte.DalrivexPanel;
using GlobaleDefinitionen;
using Implementationen;

// ReSharper disable once CheckNamespace
namespace ElvoNex.Implementationen.Exporte
{
    public class ExportDalrivexPanelDatenErmittler : ExportdatenErmittlerBasis<DalrivexPanelDaten>, IExportDalrivexPanelDatenErmittler
    {
        #region Felder

        /// <summary>
        /// Gathers the report data, writes it to the file named in _Dateiname and returns the Exlo
        /// that _AktualisiereExportLog completes.
        /// </summary>
        private readonly Datenzugriff.IExportDalrivexPanelDatenService _AuswertungsdatenService;
        private readonly IMansService _MansService;
        private readonly IExportNummernErmittler _ExportNummernErmittler;
        private readonly IDateinamenErsteller _DateinamenErsteller;
        /// <summary>
        /// Saves the completed Exlo; its result is what the public methods return on success.
        /// </summary>
        protected readonly IExloService _ExloService;

        // Felder
        private string _Mandant;
        /// <summary>
        /// Next file number for the export type and group; it goes into the file name and into the
        /// log entry.
        /// </summary>
        private int _DateiNr;
        private string _Dateiname;
        /// <summary>
        /// Last message number as reported by the number finder, copied unchanged into the log
        /// entry.
        /// </summary>
        private int _NachrichtenNr;

        #endregion Felder

        #region Konstruktoren

        /// <summary>
        /// Wires the default services; both the sales and the inventory report get their file names
        /// from the inventory report's DateinamenErsteller.
        /// </summary>
        public ExportDalrivexPanelDatenErmittler()
            : this(new global::Implementationen.ExportDalrivexPanelDatenImplementation(),
                   new MansImplementation(),
                   new ExportNummernErmittler(),
                   new DalrivexPanel.InventoryReport.DateinamenErsteller(),
                   new ExloImplementation())
        {
        }
        public ExportDalrivexPanelDatenErmittler(Datenzugriff.IExportDalrivexPanelDatenService auswertungsdatenService,
                                          IMansService mansService,
                                          IExportNummernErmittler exportNummernErmittler,
                                          IDateinamenErsteller dateinamenErsteller,
                                          IExloService exloService)
        {
            _AuswertungsdatenService = auswertungsdatenService;
            _MansService = mansService;
            _ExportNummernErmittler = exportNummernErmittler;
            _DateinamenErsteller = dateinamenErsteller;
            _ExloService = exloService;
        }

        #endregion Konstruktoren

        #region Protected Methoden

        /// <summary>
        /// The base class hook yields no rows here; inventory data is produced only through
        /// ErmittleUndSchreibeInventoryReportDatenFuer, which writes the file directly.
        /// </summary>
        protected override IList<DalrivexPanelDaten> _ErmittleInventoryReportDaten(ServerParameter parameter, IList<Filterkriterium> filter,
                                                                                Exli export)
        {
            return new List<DalrivexPanelDaten>();
        }

        /// <summary>
        /// Like the inventory hook, this returns an empty list and reads nothing.
        /// </summary>
        protected override IList<DalrivexPanelDaten> _ErmittleInventoryUmlagerungReportDaten(ServerParameter parameter, IList<Filterkriterium> filter,
                                                                                Exli export)
        {
            return new List<DalrivexPanelDaten>();
        }

        #endregion Protected Methoden

        #region Public Methoden

        /// <summary>
        /// Null or blank arguments throw ArgumentNullException. When preparation or writing fails,
        /// or the service returns no Exlo, a FehlerObjekt with a fixed message is returned;
        /// otherwise the result of saving the export log.
        /// </summary>
        public FehlerObjekt ErmittleUndSchreibeSalesReportDatenFuer(ServerParameter parameter,
                                                                    IList<Filterkriterium> filter,
                                                                    Exli export,
                                                                    string transferPfad)
        {
            // Must come first: besides checking, it resets _Mandant, _DateiNr, _Dateiname and
            // _NachrichtenNr so nothing from an earlier run leaks into this one.
            _PruefeParameter(parameter, filter, export, transferPfad);
            var exlo = _ErmittleUndSchreibeSalesReportDatenFuer(parameter, filter, export, transferPfad);
            if (exlo == null)
            {
                return new FehlerObjekt("Fehler beim Erstellen des Dalrivex-SalesReport");
            }

            return _AktualisiereExportLog(parameter, export, exlo);
        }

        /// <summary>
        /// Any exception from preparation or the service is logged and swallowed, and null tells
        /// the caller the run failed. The group passed to the service is the name of the
        /// DalrivexPanel enum member, not the export's own exli_exportgruppe.
        /// </summary>
        private Exlo _ErmittleUndSchreibeSalesReportDatenFuer(ServerParameter parameter,
                                                              IList<Filterkriterium> filter,
                                                              Exli export,
                                                              string transferPfad)
        {
            try
            {
                _BereiteFuerDenExportVor(parameter, export, transferPfad);

                return _AuswertungsdatenService.ErmittelUndSchreibeDatenFuerSalesReport(parameter,
                                                                                               filter,
                                                                                               Implementationen.ExportGruppen.DalrivexPanel.ToString(),
                                                                                               _Dateiname);
            }
            catch (System.Exception ex)
            {
                LogSchreiber.SchreibeException(ex, parameter.UserId, "IPOS");
            }

            return null;
        }

        /// <summary>
        /// Same flow and error rules as the sales report, with the service's inventory method.
        /// </summary>
        public FehlerObjekt ErmittleUndSchreibeInventoryReportDatenFuer(ServerParameter parameter,
                                                                        IList<Filterkriterium> filter,
                                                                        Exli export,
                                                                        string transferPfad)
        {
            _PruefeParameter(parameter, filter, export, transferPfad);
            var exlo = _ErmittleUndSchreibeInventoryReportDatenFuer(parameter, filter, export, transferPfad);
            if (exlo == null)
            {
                return new FehlerObjekt("Fehler beim Erstellen des Dalrivex-InventoryReport");
            }

            return _AktualisiereExportLog(parameter, export, exlo);
        }

        private Exlo _ErmittleUndSchreibeInventoryReportDatenFuer(ServerParameter parameter,
                                                                  IList<Filterkriterium> filter,
                                                                  Exli export,
                                                                  string transferPfad)
        {
            try
            {
                _BereiteFuerDenExportVor(parameter, export, transferPfad);

                return _AuswertungsdatenService.ErmittelUndSchreibeDatenFuerInventoryReport(parameter,
                                                                                            filter,
                                                                                            Implementationen.ExportGruppen.DalrivexPanel.ToString(),
                                                                                            _Dateiname);
            }
            catch (System.Exception ex)
            {
                LogSchreiber.SchreibeException(ex, parameter.UserId, "IPOS");
            }

            return null;
        }

        /// <summary>
        /// The order matters: _ErstelleDateinamen reads _Mandant and _DateiNr, so both must be set
        /// before it. The message number is fetched last and does not feed the file name.
        /// </summary>
        private void _BereiteFuerDenExportVor(ServerParameter parameter, Exli export, string transferPfad)
        {
            _ErmittleMandanten(parameter);
            _ErmittleNaechsteDateiNr(parameter, export);
            _ErstelleDateinamen(parameter, transferPfad, export);
            _ErmittleLetzteNachrichtenNr(parameter, export);
        }

        /// <summary>
        /// Stamps the Exlo from the service with the export definition's recipient, group and type,
        /// the run's file and message numbers and the current time; the supplier is set empty. This
        /// step is outside any try, so an exception from Speichere reaches the caller.
        /// </summary>
        private FehlerObjekt _AktualisiereExportLog(ServerParameter parameter,
                                                    Exli export,
                                                    Exlo exlo)
        {
            exlo.exlo_empfaenger = export.exli_empfaenger;
            exlo.exlo_exportgruppe = export.exli_exportgruppe;
            exlo.exlo_exporttyp = export.exli_exporttyp;
            exlo.exlo_lieferant = string.Empty;
            exlo.Mandant = parameter.Mandant;
            exlo.exlo_dateinr = _DateiNr;
            exlo.exlo_nachrichtennr = _NachrichtenNr;
            exlo.exlo_sendedatum = DatumsBereitsteller.Jetzt();
            exlo.Status = ElementStatus.None;

            return _ExloService.Speichere(parameter, exlo);
        }

        /// <summary>
        /// Takes the ILN number of the first client returned by HoleAlle.
        /// </summary>
        private void _ErmittleMandanten(ServerParameter serverParameter)
        {
            var alleMandanten = _MansService.HoleAlle(serverParameter);

            // Old Code, aber mehr als ein Mandant in den Winken macht sowieso kein Sinn
            var mandant = alleMandanten.FirstOrDefault();
            // With no clients _Mandant keeps the empty string set by _PruefeParameter, and the
            // file name is built without a client number.
            if (mandant == null) { return; }
            _Mandant = mandant.mans_ilnummer;
        }

        private void _ErmittleNaechsteDateiNr(ServerParameter parameter, Exli export)
        {
            _DateiNr = _ExportNummernErmittler.ErmittleNaechsteDateiNrFuerExportTyp(parameter, export.exli_exporttyp, export.exli_exportgruppe);
        }

        private void _ErmittleLetzteNachrichtenNr(ServerParameter parameter, Exli export)
        {
            _NachrichtenNr = _ExportNummernErmittler.ErmittleLetzteNachrichtenNrFuerExportTyp(parameter, export.exli_exporttyp, export.exli_exportgruppe);
        }

        /// <summary>
        /// Places the file under the transfer path in a group and then a type folder: transferPfad
        /// D:\Transfer, group GRP, type TYP and name f.txt give D:\Transfer\GRP\TYP\f.txt.
        /// </summary>
        private void _ErstelleDateinamen(ServerParameter parameter, string transferPfad, Exli export)
        {
            string dateinameOhnePfad = _DateinamenErsteller.Erstelle(parameter, _Mandant, string.Empty, _DateiNr);
            _Dateiname = System.IO.Path.Combine(transferPfad, export.exli_exportgruppe, export.exli_exporttyp, dateinameOhnePfad);
        }

        #endregion Public Methoden

        #region Private Methoden

        /// <summary>
        /// A whitespace-only transfer path is rejected like a null one, also with
        /// ArgumentNullException.
        /// </summary>
        private void _PruefeParameter(ServerParameter serverParameter, IList<Filterkriterium> filter, Exli export, string transferPfad)
        {
            if (serverParameter == null)
            {
                throw new System.ArgumentNullException("serverParameter");
            }

            if (filter == null)
            {
                throw new System.ArgumentNullException("filter");
            }

            if (export == null)
            {
                throw new System.ArgumentNullException("export");
            }

            if (string.IsNullOrWhiteSpace(transferPfad))
            {
                throw new System.ArgumentNullException("transferPfad");
            }

            _Mandant = string.Empty;
            _DateiNr = 0;
            _Dateiname = string.Empty;
            _NachrichtenNr = 0;
        }
        #endregion Private Methoden
    }
}

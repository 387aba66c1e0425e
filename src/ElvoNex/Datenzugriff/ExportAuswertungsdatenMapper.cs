/*
 * Reads export evaluation rows from booking data for a sales report, an inventory report and an
 * inventory-transfer report, and hands them to export writers rather than filling the result list.
 * Each public report method first stores the server parameters, the export definition and, for
 * sales, the start values in fields, then adds an export-group criterion to the filter. It then
 * switches on direct writing and runs one of the SQL statements defined in
 * _DefiniereZusaetzlicheSqlStatements. The reader override splits the supplier-ordered rows into
 * one list per GlnHersteller and passes each list to a generator and an uploader chosen by the
 * export type. The sales report can widen its filter with late-booked days found by a helper
 * query, which runs before direct writing is switched on.
 */
using ElvoNex.Implementationen.Exporte;
using GlobaleDefinitionen;
using GlobaleDefinitionen.Extensions;
using System;
using System.Data;
using System.Collections.Generic;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Read-only mapper for ExportAuswertungsdaten. One instance keeps per-run state in fields, so
    /// a report call must finish before the next one starts on the same instance.
    /// </summary>
    public class ExportAuswertungsdatenMapper : DatenMapper<ExportAuswertungsdaten>, IExportAuswertungsdatenMapper
    {
        /// <summary>
        /// Supplies the criteria for the sales report's late-day extension: one criterion on the
        /// booking number, and the late-day filter built from the helper query's rows.
        /// </summary>
        private readonly IExportdatenFilterErsteller<ExportAuswertungsdaten> _SalesReportFilterErsteller;
        /// <summary>
        /// Reads the transfer path option. It is injected by one constructor; the constructor
        /// taking a database access creates its own.
        /// </summary>
        private readonly IOptiService _OptiService;
        /// <summary>
        /// Creates the export generator and the directory uploader, both keyed by exli_exporttyp.
        /// </summary>
        private readonly IFabrik _ExportFabrik;
        /// <summary>
        /// The five statement fields are filled by _DefiniereZusaetzlicheSqlStatements and chosen
        /// per report method. Each statement joins exzl, so the criterion on exzl_exportgruppe has
        /// a column to refer to.
        /// </summary>
        private string _SqlSelectSalesReport;
        private string _SqlSelectInventoryReport;
        private string _SqlSelectFilialenLieferantenUndTageFuerSalesReport;
        private string _SqlSelectFilialenLieferantenUndTageFuerInventoryReport;
        private string _SqlSelectInventoryUmlagerungReport;
        /// <summary>
        /// Manufacturer GLN of the rows currently being collected during direct writing. Null means
        /// that no row of the current run has been read yet.
        /// </summary>
        private string _GlnHersteller;
        /// <summary>
        /// Overwritten by each public report call. _SchreibeErgebnisliste and the late-day logic
        /// read it from here rather than taking it as a parameter.
        /// </summary>
        private Exli _Export;
        /// <summary>
        /// Start values for the sales report. Only the three-argument _UebernehmeParameter sets
        /// them, so inventory calls leave the previous value in place.
        /// </summary>
        private Exlo _Startwerte;
        /// <summary>
        /// When true, _LiesDatenInListeAus writes export files per manufacturer instead of filling
        /// the result list. _InitialisiereFuerDirektschreiben sets it, and it is cleared after each
        /// direct read.
        /// </summary>
        private bool _SchreibeExportdateiDirekt;
        /// <summary>
        /// Target path for the generated files, read from the option Allg_Transferpfad at the start
        /// of each report run.
        /// </summary>
        private string _Transferpfad;

        /// <summary>
        /// Chains to the injecting constructor with the sales-report filter creator, the default
        /// option service and the export factory.
        /// </summary>
        public ExportAuswertungsdatenMapper()
            : this(new SlsRptExportdatenFilterErsteller(), new global::Implementationen.OptiImplementation(), new ExportFabrik())
        {
        }

        /// <summary>
        /// Passes no database access to the base class, so the base's parameterless constructor
        /// runs.
        /// </summary>
        public ExportAuswertungsdatenMapper(IExportdatenFilterErsteller<ExportAuswertungsdaten> salesReportFilterErsteller,
                                            IOptiService optiService,
                                            IFabrik exportFabrik)
        {
            _SalesReportFilterErsteller = salesReportFilterErsteller;
            _OptiService = optiService;
            _ExportFabrik = exportFabrik;
        }

        /// <summary>
        /// This overload passes the database access to the base class and uses the default option
        /// service.
        /// </summary>
        public ExportAuswertungsdatenMapper(IDbZugriff dbZugriff, IExportdatenFilterErsteller<ExportAuswertungsdaten> salesReportFilterErsteller, IFabrik exportFabrik)
            : base(dbZugriff)
        {
            _SalesReportFilterErsteller = salesReportFilterErsteller;
            _OptiService = new global::Implementationen.OptiImplementation();
            _ExportFabrik = exportFabrik;
        }

        /// <summary>
        /// Stores the parameters without start values, then queries transfers for the export group
        /// with direct writing on.
        /// </summary>
        public IList<ExportAuswertungsdaten> HoleDatenFuerInventoryUmlagerungReport(ServerParameter serverParameter, IList<Filterkriterium> filter, Exli export)
        {
            _UebernehmeParameter(serverParameter, export);
            return _HoleDatenFuerInventoryUmlagerungReport(serverParameter, filter, export.exli_exportgruppe);
        }

        public IList<ExportAuswertungsdaten> HoleDatenFuerInventoryReport(ServerParameter serverParameter, IList<Filterkriterium> filter, Exli export)
        {
            _UebernehmeParameter(serverParameter, export);
            return _HoleDatenFuerInventoryReport(serverParameter, filter, export.exli_exportgruppe);
        }

        /// <summary>
        /// Direct writing is switched on just before the query; that is what routes the rows to
        /// export files instead of the returned list.
        /// </summary>
        private IList<ExportAuswertungsdaten> _HoleDatenFuerInventoryUmlagerungReport(ServerParameter serverParameter, IList<Filterkriterium> filter, string gruppe)
        {
            _InitialisiereFuerDirektschreiben();
            return _HoleAlleFuerGruppe(serverParameter, filter, gruppe, _SqlSelectInventoryUmlagerungReport);
        }

        private IList<ExportAuswertungsdaten> _HoleDatenFuerInventoryReport(ServerParameter serverParameter, IList<Filterkriterium> filter, string gruppe)
        {
            _InitialisiereFuerDirektschreiben();
            return _HoleAlleFuerGruppe(serverParameter, filter, gruppe, _SqlSelectInventoryReport);
        }

        /// <summary>
        /// Overload for the inventory reports; it leaves _Startwerte untouched.
        /// </summary>
        private void _UebernehmeParameter(ServerParameter serverParameter, Exli export)
        {
            _ServerParameter = serverParameter;
            _Export = export;
        }

        public IList<ExportAuswertungsdaten> HoleDatenFuerSalesReport(ServerParameter serverParameter, IList<Filterkriterium> filter, Exli export, Exlo startwerte)
        {
            // The fields must be set first, because the group filter and the late-day logic read
            // _Export and _Startwerte.
            _UebernehmeParameter(serverParameter, export, startwerte);
            // Appends the group criterion to the caller's list in place, so the list passed in
            // comes back one criterion longer.
            _ErweitereFilterUmGruppenFilter(filter, _Export.exli_exportgruppe);
            // Must run before _HoleDatenFuerSalesReport. Its helper query is also read through
            // _LiesDatenInListeAus, and while direct writing is still off, those rows are returned
            // as a list instead of being written out as files.
            var auswertungsfilter = _ErstelleAuswertungsfilterFuerSalesReport(serverParameter, filter);
            return _HoleDatenFuerSalesReport(serverParameter, auswertungsfilter);
        }

        private IList<ExportAuswertungsdaten> _HoleDatenFuerSalesReport(ServerParameter serverParameter, IList<Filterkriterium> auswertungsfilter)
        {
            _InitialisiereFuerDirektschreiben();
            return _HoleAlleFuerFilter(serverParameter, auswertungsfilter, _SqlSelectSalesReport);
        }

        /// <summary>
        /// Resets the manufacturer grouping, turns on direct writing and reads the transfer path.
        /// Every report calls this directly before its main query.
        /// </summary>
        private void _InitialisiereFuerDirektschreiben()
        {
            _GlnHersteller = null;
            _SchreibeExportdateiDirekt = true;
            _Transferpfad = _ErmittleTransferpfad(_ServerParameter);
        }

        /// <summary>
        /// Falls back to an empty string when the option has no value.
        /// </summary>
        private string _ErmittleTransferpfad(ServerParameter parameter)
        {
            return _OptiService.HoleStringWertMitDefault(parameter, OptiParameter.Allg_Transferpfad, string.Empty);
        }

        private IList<Filterkriterium> _ErstelleAuswertungsfilterFuerSalesReport(ServerParameter serverParameter, IList<Filterkriterium> filter)
        {
            // The filter is widened only when the export definition has
            // exli_tage_vervollstaendigen set. Otherwise the filter, already carrying the group
            // criterion, is used as it is.
            return _ZurueckliegendeTageSollenVervollstaendigtWerden()
                       ? _ErweitereFilterFuerZurueckliegendeTage(serverParameter, filter)
                       : filter;
        }

        /// <summary>
        /// Builds Und( Oder(original filter), Oder(late-day filter) ), so rows match either the
        /// regular range or the days that were booked late; both parts carry the export group. If
        /// there are no late days, the original filter is returned unchanged.
        /// </summary>
        private IList<Filterkriterium> _ErweitereFilterFuerZurueckliegendeTage(ServerParameter serverParameter, IList<Filterkriterium> filter)
        {
            var filterFuerZurueckliegendeTage = _ErstelleFilterFuerZurueckliegendeTage(serverParameter);
            // When no late days are found, the regular filter is used alone, without the Und/Oder
            // wrapper.
            if (!filterFuerZurueckliegendeTage.HatElemente())
            {
                return filter;
            }
            // The late-day branch needs its own group criterion, because the one already added to
            // filter sits inside the other Oder branch.
            _ErweitereFilterUmGruppenFilter(filterFuerZurueckliegendeTage, _Export.exli_exportgruppe);

            return new List<Filterkriterium>
                                        { 
                                            new Filterkriterium
                                            {
                                                Filtertyp = Filtertyp.Und,
                                                FilterListe = new List<Filterkriterium>
                                                              {
                                                                  new Filterkriterium
                                                                  {
                                                                      Filtertyp = Filtertyp.Oder,
                                                                      FilterListe = filter
                                                                  },
                                                                  new Filterkriterium
                                                                  {
                                                                      Filtertyp = Filtertyp.Oder,
                                                                      FilterListe = filterFuerZurueckliegendeTage
                                                                  }
                                                              }
                                            }
                                        };
        }

        private bool _ZurueckliegendeTageSollenVervollstaendigtWerden()
        {
            return _Export.exli_tage_vervollstaendigen;
        }

        /// <summary>
        /// Works in three steps. It builds a criterion for bookings numbered above
        /// exlo_bkor_nummer_bis and asks the helper query which branch, supplier and day
        /// combinations have such bookings. The filter creator then turns those rows, together with
        /// the last booking number and the period end, into the late-day criteria.
        /// </summary>
        private IList<Filterkriterium> _ErstelleFilterFuerZurueckliegendeTage(ServerParameter serverParameter)
        {
            var filterFuerZeitraum = _SalesReportFilterErsteller.ErstelleFilterFuer(serverParameter, Operator.GroesserAls, _Startwerte.exlo_bkor_nummer_bis);
            // The helper query appends the group criterion to filterFuerZeitraum itself, through
            // _HoleAlleFuerGruppe.
            var filialenUndLieferantenFuerZeitraum = HoleFilialenLieferantenUndTageFuerSalesReport(serverParameter, filterFuerZeitraum, _Export.exli_exportgruppe);
            return _SalesReportFilterErsteller.ErstelleFilterFuerZurueckliegendeTage(serverParameter, filialenUndLieferantenFuerZeitraum, _Startwerte.exlo_bkor_nummer_bis, _Startwerte.exlo_zeitraum_bis);
        }

        private void _UebernehmeParameter(ServerParameter serverParameter, Exli export, Exlo startwerte)
        {
            _ServerParameter = serverParameter;
            _Export = export;
            _Startwerte = startwerte;
        }

        /// <summary>
        /// Returns one row per supplier, branch and calendar day that has sales bookings matching
        /// the filter; the late-day extension uses these rows.
        /// </summary>
        public IList<ExportAuswertungsdaten> HoleFilialenLieferantenUndTageFuerSalesReport(ServerParameter serverParameter, IList<Filterkriterium> filter, string gruppe)
        {
            return _HoleAlleFuerGruppe(serverParameter, filter, gruppe, _SqlSelectFilialenLieferantenUndTageFuerSalesReport);
        }

        /// <summary>
        /// Same day list as for sales, but for the inventory statement's stock types and stock
        /// conditions.
        /// </summary>
        public IList<ExportAuswertungsdaten> HoleFilialenLieferantenUndTageFuerInventoryReport(ServerParameter serverParameter, IList<Filterkriterium> filter, string gruppe)
        {
            return _HoleAlleFuerGruppe(serverParameter, filter, gruppe, _SqlSelectFilialenLieferantenUndTageFuerInventoryReport);
        }

        /// <summary>
        /// Mutates filter: the group criterion is appended before the query runs.
        /// </summary>
        private IList<ExportAuswertungsdaten> _HoleAlleFuerGruppe(ServerParameter serverParameter, IList<Filterkriterium> filter, string gruppe, string statement)
        {
            _ErweitereFilterUmGruppenFilter(filter, gruppe);
            return _HoleAlleFuerFilter(serverParameter, filter, statement);
        }

        /// <summary>
        /// Adds an Und criterion exzl_exportgruppe = gruppe. Calling it twice on one list adds two
        /// equal criteria.
        /// </summary>
        private void _ErweitereFilterUmGruppenFilter(IList<Filterkriterium> filter, string gruppe)
        {
            filter.Add(new Filterkriterium
            {
                Filtertyp = Filtertyp.Und,
                Operator = Operator.Gleich,
                Tabellenfeld = "exzl_exportgruppe",
                Wert = gruppe
            });
        }

        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            // A is the branch from bkor_key_fili2 and E the branch from bkor_key_fili; both need a
            // non-empty GLN, since > '' excludes the empty string. Booking type 160 is taken in
            // either direction, type 5 only with a positive quantity. Grouping by SIGN(bkor_menge)
            // keeps positive and negative quantities apart, so a reversal stays its own row for
            // ErzeugeDatenObjektAus to swap.
            _SqlSelectInventoryUmlagerungReport = @"
SELECT A.fili_ilnummer AS 'GlnFiliale',
       E.fili_ilnummer AS 'GlnFiliale2',
       exzl_lieferant AS 'GlnHersteller',
       aean_ean13 AS 'Ean',
       CONVERT(DATE, bkor_budat) AS 'BuchungsDatum',
       SIGN(bkor_menge) AS 'Vorzeichen',
       SUM(CONVERT(INT, bkor_menge)) AS 'Menge',
       bkor_buchart AS 'BuchArt',
       bkor_nummer AS 'BkorNummer'
  FROM dbo.bkor WITH (NOLOCK)
 INNER JOIN dbo.exzl WITH (NOLOCK)
    ON exzl_mandant  = bkor_mandant
   AND exzl_key_lief = bkor_key_lief
   AND exzl_aktiv    = 1
   AND (exzl_startdatum IS NULL OR exzl_startdatum <= bkor_budat)
   AND (exzl_enddatum   IS NULL OR exzl_enddatum   >= bkor_budat)
 INNER JOIN dbo.fili A WITH (NOLOCK)
    ON A.fili_mandant  = bkor_mandant
   AND A.fili_key_fili = bkor_key_fili2
   AND A.fili_ilnummer IS NOT NULL
   AND A.fili_ilnummer > ''
 INNER JOIN dbo.fili E WITH (NOLOCK)
    ON E.fili_mandant  = bkor_mandant
   AND E.fili_key_fili = bkor_key_fili
   AND E.fili_ilnummer IS NOT NULL
   AND E.fili_ilnummer > '' 
 INNER JOIN dbo.aean WITH (NOLOCK)
    ON aean_mandant  = bkor_mandant
   AND aean_key_agru = bkor_key_agru
   AND aean_key_aaus = bkor_key_aaus
   AND aean_pos_ref  = bkor_pos_ref
   AND aean_key_lief IS NOT NULL
   AND aean_key_lief > 0
INNER JOIN dbo.grps WITH (NOLOCK)
    ON grps_mandant  = bkor_mandant
   AND grps_gg       = bkor_gg
   AND grps_pos_ref  = bkor_pos_ref
 WHERE bkor_mandant      = @Mandant
   AND bkor_bestandsart IN ('B', 'T')
   AND (bkor_buchart = 160 OR (bkor_buchart = 5 AND bkor_menge > 0))
<<PlatzhalterWhere>>
 GROUP BY A.fili_ilnummer, 
       E.fili_ilnummer, 
       exzl_lieferant, 
       aean_ean13, 
       CONVERT(DATE, bkor_budat),
       SIGN(bkor_menge),
       bkor_buchart, bkor_bestandsart, bkor_nummer  
 ORDER BY exzl_lieferant, A.fili_ilnummer, E.fili_ilnummer, BuchungsDatum";

            // One row per booking of type 9 or 16 in stock type B, without grouping. Menge is
            // negated, so a bkor_menge of -2 is reported as 2. Farbe falls back from attr_farb_id
            // to aaus_farbe, and Groesse from aean_originalgroesse to grps_originalgroesse to
            // grps_groesse. The LEFT JOIN on attr keeps articles that have no attr row, and the
            // supplier mapping must be active and valid on the booking date.
            _SqlSelectSalesReport = @"
SELECT fili_ilnummer AS 'GlnFiliale', exzl_lieferant AS 'GlnHersteller', aean_ean13 AS 'Ean', 
       bkor_nummer AS 'BkorNummer', bkor_Referenz AS 'BonNummer', bkor_budat AS 'BuchungsDatum',
       (-1) * CONVERT(INT, bkor_menge) AS 'Menge', bkor_ek_netto AS 'EkNetto', bkor_vk_soll_netto AS 'VkSollNetto',
       bkor_vk_soll_brutto AS 'VkSollBrutto', bkor_vk_ist_netto AS 'VkIstNetto', bkor_vk_ist_brutto AS 'VkIstBrutto',
       aaus_lianr AS HerstellerArtNr,
       ISNULL (attr_farb_id, aaus_farbe) AS Farbe,
       ISNULL (aean_originalgroesse, ISNULL(grps_originalgroesse, grps_groesse)) AS Groesse
  FROM dbo.bkor WITH (NOLOCK)
 INNER JOIN dbo.exzl WITH (NOLOCK)
    ON exzl_mandant  = bkor_mandant
   AND exzl_key_lief = bkor_key_lief
   AND exzl_aktiv    = 1
   AND (exzl_startdatum IS NULL OR exzl_startdatum <= bkor_budat)
   AND (exzl_enddatum   IS NULL OR exzl_enddatum   >= bkor_budat)
 INNER JOIN dbo.fili WITH (NOLOCK)
    ON fili_mandant  = bkor_mandant
   AND fili_key_fili = bkor_key_fili
   AND fili_ilnummer IS NOT NULL
   AND fili_ilnummer > ''
 INNER JOIN dbo.aean WITH (NOLOCK)
    ON aean_mandant  = bkor_mandant
   AND aean_key_agru = bkor_key_agru
   AND aean_key_aaus = bkor_key_aaus
   AND aean_pos_ref  = bkor_pos_ref
   AND aean_key_lief IS NOT NULL
   AND aean_key_lief > 0
 INNER JOIN dbo.aaus WITH (NOLOCK)
    ON aaus_mandant = bkor_mandant
   AND aaus_key_agru = bkor_key_agru
   AND aaus_key_aaus = bkor_key_aaus 
 INNER JOIN dbo.grps WITH (NOLOCK)
    ON grps_mandant  = bkor_mandant
   AND grps_gg = bkor_gg
   AND grps_pos_ref  = bkor_pos_ref
  LEFT JOIN dbo.attr WITH (NOLOCK)
    ON attr_mandant = bkor_mandant
   AND attr_key_agru = bkor_key_agru
   AND attr_key_aaus = bkor_key_aaus   
 WHERE bkor_mandant      = @Mandant
   AND bkor_bestandsart  = 'B'
   AND bkor_buchart     IN (9, 16)
<<PlatzhalterWhere>>
ORDER BY exzl_lieferant, fili_ilnummer, bkor_budat";

            // Sums quantities per branch, supplier, EAN, purchase price, article number, colour
            // and size, and keeps only sums above zero: bookings of +5 and -2 give 3, while +1 and
            // -1 drop out. BuchungsDatum is GETDATE() for every row, the VkIst columns are 0.0,
            // and the supplier mapping is checked against today. Although abes is LEFT JOINed, the
            // WHERE demands a non-zero abes quantity, so bookings without an abes row drop out.
            _SqlSelectInventoryReport = @"
SELECT fili_ilnummer AS 'GlnFiliale', exzl_lieferant AS 'GlnHersteller', aean_ean13 AS 'Ean', 
       MAX(bkor_nummer) AS 'BkorNummer', '' AS 'BonNummer', GETDATE() AS 'BuchungsDatum',
       SUM(CONVERT(INT, bkor_menge)) AS 'Menge', 
       bkor_ek_netto AS 'EkNetto', 
       MAX(bkor_vk_auswert_netto)  AS 'VkSollNetto',
       MAX(bkor_vk_auswert_brutto) AS 'VkSollBrutto', 
       0.0 AS 'VkIstNetto', 
       0.0 AS 'VkIstBrutto',
       aaus_lianr AS HerstellerArtNr,
       ISNULL (attr_farb_id, aaus_farbe) AS Farbe,
       ISNULL (aean_originalgroesse, ISNULL(grps_originalgroesse, grps_groesse)) AS Groesse
  FROM dbo.bkor WITH (NOLOCK)
 INNER JOIN dbo.exzl WITH (NOLOCK)
    ON exzl_mandant  = bkor_mandant
   AND exzl_key_lief = bkor_key_lief
   AND exzl_aktiv    = 1
   AND (exzl_startdatum IS NULL OR exzl_startdatum <= GETDATE())
   AND (exzl_enddatum   IS NULL OR exzl_enddatum   >= GETDATE())
 INNER JOIN dbo.fili WITH (NOLOCK)
    ON fili_mandant  = bkor_mandant
   AND fili_key_fili = bkor_key_fili
   AND fili_ilnummer IS NOT NULL
   AND fili_ilnummer > ''
 INNER JOIN dbo.aean WITH (NOLOCK)
    ON aean_mandant  = bkor_mandant
   AND aean_key_agru = bkor_key_agru
   AND aean_key_aaus = bkor_key_aaus
   AND aean_pos_ref  = bkor_pos_ref
   AND aean_key_lief IS NOT NULL
   AND aean_key_lief > 0
INNER JOIN dbo.aaus WITH (NOLOCK)
    ON aaus_mandant = bkor_mandant
   AND aaus_key_agru = bkor_key_agru
   AND aaus_key_aaus = bkor_key_aaus 
 INNER JOIN dbo.grps WITH (NOLOCK)
    ON grps_mandant  = bkor_mandant
   AND grps_gg = bkor_gg
   AND grps_pos_ref  = bkor_pos_ref
  LEFT JOIN dbo.attr WITH (NOLOCK)
    ON attr_mandant = bkor_mandant
   AND attr_key_agru = bkor_key_agru
   AND attr_key_aaus = bkor_key_aaus
   LEFT JOIN dbo.abes WITH (NOLOCK)
    ON abes_mandant  = bkor_mandant
   AND abes_key_agru = bkor_key_agru
   AND abes_key_aaus = bkor_key_aaus
   AND abes_pos_ref  = bkor_pos_ref
   AND abes_key_fili = bkor_key_fili
 WHERE bkor_mandant  = @Mandant
   AND (abes_m_bestand <> 0 OR abes_m_leihgabe <> 0 OR abes_m_transfer <> 0)
   AND bkor_bestandsart IN ('B', 'L', 'T')
<<PlatzhalterWhere>>
 GROUP BY fili_ilnummer, exzl_lieferant, aean_ean13, bkor_ek_netto, aaus_lianr, 
 ISNULL (attr_farb_id, aaus_farbe), ISNULL(aean_originalgroesse, ISNULL(grps_originalgroesse, grps_groesse))
 HAVING SUM(CONVERT(INT, bkor_menge)) > 0
ORDER BY exzl_lieferant, fili_ilnummer, BuchungsDatum";

            // One row per supplier, branch and booking day that has sales bookings of type 9 or
            // 16; these rows feed the late-day filter. Unlike the sales statement, this one checks
            // the supplier mapping against today.
            _SqlSelectFilialenLieferantenUndTageFuerSalesReport = @"
SELECT fili_ilnummer AS GlnFiliale, exzl_lieferant AS GlnHersteller, CONVERT(DATE, bkor_budat) AS BuchungsDatum, COUNT(*)
  FROM dbo.bkor WITH (NOLOCK)
 INNER JOIN dbo.exzl WITH (NOLOCK)
    ON exzl_mandant  = bkor_mandant
   AND exzl_key_lief = bkor_key_lief
   AND exzl_aktiv    = 1
   AND (exzl_startdatum IS NULL OR exzl_startdatum <= GETDATE())
   AND (exzl_enddatum   IS NULL OR exzl_enddatum   >= GETDATE())
 INNER JOIN dbo.fili WITH (NOLOCK)
    ON fili_mandant  = bkor_mandant
   AND fili_key_fili = bkor_key_fili
   AND fili_ilnummer IS NOT NULL
   AND fili_ilnummer > ''
 INNER JOIN dbo.aean WITH (NOLOCK)
    ON aean_mandant  = bkor_mandant
   AND aean_key_agru = bkor_key_agru
   AND aean_key_aaus = bkor_key_aaus
   AND aean_pos_ref  = bkor_pos_ref
   AND aean_key_lief IS NOT NULL
   AND aean_key_lief > 0
 WHERE bkor_mandant = @Mandant
   AND bkor_bestandsart = 'B'
   AND bkor_buchart IN (9, 16)
<<PlatzhalterWhere>>
GROUP BY exzl_lieferant, fili_ilnummer, CONVERT(DATE, bkor_budat)
HAVING COUNT(*) > 0
ORDER BY exzl_lieferant, fili_ilnummer, BuchungsDatum";

            // Day list for the inventory report, limited to stock types B, L and T and to articles
            // with a non-zero abes quantity in the branch.
            _SqlSelectFilialenLieferantenUndTageFuerInventoryReport = @"
SELECT fili_ilnummer AS GlnFiliale, exzl_lieferant AS GlnHersteller, CONVERT(DATE, bkor_budat) AS BuchungsDatum, COUNT(*)
  FROM dbo.bkor WITH (NOLOCK)
 INNER JOIN dbo.exzl WITH (NOLOCK)
    ON exzl_mandant  = bkor_mandant
   AND exzl_key_lief = bkor_key_lief
   AND exzl_aktiv    = 1
   AND (exzl_startdatum IS NULL OR exzl_startdatum <= GETDATE())
   AND (exzl_enddatum   IS NULL OR exzl_enddatum   >= GETDATE())
 INNER JOIN dbo.fili WITH (NOLOCK)
    ON fili_mandant  = bkor_mandant
   AND fili_key_fili = bkor_key_fili
   AND fili_ilnummer IS NOT NULL
   AND fili_ilnummer > ''
 INNER JOIN dbo.aean WITH (NOLOCK)
    ON aean_mandant  = bkor_mandant
   AND aean_key_agru = bkor_key_agru
   AND aean_key_aaus = bkor_key_aaus
   AND aean_pos_ref  = bkor_pos_ref
   AND aean_key_lief IS NOT NULL
   AND aean_key_lief > 0
  LEFT JOIN dbo.abes WITH (NOLOCK)
    ON abes_mandant  = bkor_mandant
   AND abes_key_agru = bkor_key_agru
   AND abes_key_aaus = bkor_key_aaus
   AND abes_pos_ref  = bkor_pos_ref
   AND abes_key_fili = bkor_key_fili
 WHERE bkor_mandant = @Mandant
   AND (abes_m_bestand <> 0 OR abes_m_leihgabe <> 0 OR abes_m_transfer <> 0)
   AND bkor_bestandsart IN ('B', 'L', 'T')
<<PlatzhalterWhere>>
GROUP BY exzl_lieferant, fili_ilnummer, CONVERT(DATE, bkor_budat)
HAVING COUNT(*) > 0
ORDER BY exzl_lieferant, fili_ilnummer, BuchungsDatum";
        }

        /// <summary>
        /// No statements are generated; all SQL comes from _DefiniereZusaetzlicheSqlStatements.
        /// </summary>
        protected override void _DefiniereGenerierteSqlStatements()
        {
        }

        /// <summary>
        /// The flag decides per query: direct writing consumes the reader itself, otherwise the
        /// base fills ergebnisliste.
        /// </summary>
        protected override void _LiesDatenInListeAus(IDataReader reader, IList<ExportAuswertungsdaten> ergebnisliste)
        {
            if (_SchreibeExportdateiDirekt)
            {
                _LiesDatenUndSchreibeExportdateienDirekt(reader);
                return;
            }

            base._LiesDatenInListeAus(reader, ergebnisliste);
        }

        /// <summary>
        /// Relies on rows arriving sorted by supplier, which every report statement's ORDER BY puts
        /// first. Rows of one manufacturer are collected and written as soon as the next
        /// manufacturer appears. For GLNs A, A, B, the list [A, A] is written when B is read, and
        /// [B] is written after the loop.
        /// </summary>
        private void _LiesDatenUndSchreibeExportdateienDirekt(IDataReader reader)
        {
            var ergebnisliste = new List<ExportAuswertungsdaten>();
            while (reader.Read())
            {
                var auswertungsdaten = ErzeugeUndAktualisiereDatenObjektAus(reader);
                // An empty _GlnHersteller marks the first row of a run, because
                // _InitialisiereFuerDirektschreiben resets it to null.
                if (string.IsNullOrEmpty(_GlnHersteller))
                {
                    _GlnHersteller = auswertungsdaten.GlnHersteller;
                }

                if (_GlnHersteller.Equals(auswertungsdaten.GlnHersteller))
                {
                    ergebnisliste.Add(auswertungsdaten);
                }
                else
                {
                    // The finished list is written before the field moves on, so each
                    // manufacturer's rows reach the generator exactly once.
                    _SchreibeErgebnisliste(ergebnisliste);
                    _GlnHersteller = auswertungsdaten.GlnHersteller;
                    ergebnisliste = new List<ExportAuswertungsdaten> { auswertungsdaten };
                }
            }

            // Writes the last manufacturer's rows; an empty reader writes nothing.
            if (ergebnisliste.HatElemente())
            {
                _SchreibeErgebnisliste(ergebnisliste);
            }

            // Resets direct-write mode so that later queries through this mapper fill their result
            // list again. Every report method has to switch it back on through
            // _InitialisiereFuerDirektschreiben.
            _SchreibeExportdateiDirekt = false;
        }

        /// <summary>
        /// The generator and the uploader both come from the factory by exli_exporttyp. The files
        /// are created under _Transferpfad first, and only then is the generator's Verzeichnis
        /// uploaded, so the upload must follow Erzeuge.
        /// </summary>
        private void _SchreibeErgebnisliste(IList<ExportAuswertungsdaten> ergebnisliste)
        {
            var exportErzeuger = _ExportFabrik.Erzeuge<IExportErzeuger<ExportAuswertungsdaten>>(_Export.exli_exporttyp);
            exportErzeuger.Erzeuge(_ServerParameter, _Transferpfad, _Export, ergebnisliste);

            var hochlader = _ExportFabrik.Erzeuge<IVerzeichnisHochlader>(_Export.exli_exporttyp);
            hochlader.LadeVerzeichnisHoch(_ServerParameter, exportErzeuger.Verzeichnis);
        }

        /// <summary>
        /// For a reversed transfer, the two branches swap and the quantity turns positive:
        /// GlnFiliale X, GlnFiliale2 Y and Menge -3 become GlnFiliale Y, GlnFiliale2 X and Menge 3.
        /// Every object is marked Geladen.
        /// </summary>
        public override ExportAuswertungsdaten ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            var buchart = _ErmittleWert<byte>(datensatz, "BuchArt");
            var menge = _ErmittleWert<int>(datensatz, "Menge");
            string glnFiliale;
            string glnFiliale2;
            if (_IstEsEinStornoTransfer(buchart, menge))
            {
                glnFiliale = _ErmittleWert<string>(datensatz, "GlnFiliale2");
                glnFiliale2 = _ErmittleWert<string>(datensatz, "GlnFiliale");
                menge = -1 * menge;
            }
            else
            {
                glnFiliale = _ErmittleWert<string>(datensatz, "GlnFiliale");
                glnFiliale2 = _ErmittleWert<string>(datensatz, "GlnFiliale2");
            }

            return new ExportAuswertungsdaten
            {
                GlnFiliale = glnFiliale,
                GlnFiliale2 = glnFiliale2,
                GlnHersteller = _ErmittleWert<string>(datensatz, "GlnHersteller"),
                Ean = _ErmittleWert<string>(datensatz, "Ean"),
                BkorNummer = _ErmittleWert<int>(datensatz, "BkorNummer"),
                BonNummer = _ErmittleWert<string>(datensatz, "BonNummer"),
                BuchungsDatum = _ErmittleWert<DateTime>(datensatz, "BuchungsDatum"),
                Menge = menge,
                EkNetto = _ErmittleWert<decimal>(datensatz, "EkNetto"),
                VkSollNetto = _ErmittleWert<decimal>(datensatz, "VkSollNetto"),
                VkSollBrutto = _ErmittleWert<decimal>(datensatz, "VkSollBrutto"),
                VkIstNetto = _ErmittleWert<decimal>(datensatz, "VkIstNetto"),
                VkIstBrutto = _ErmittleWert<decimal>(datensatz, "VkIstBrutto"),
                Farbe = _ErmittleWert<string>(datensatz, "Farbe"),
                Groesse = _ErmittleWert<string>(datensatz, "Groesse"),
                HerstellerArtikelNr = _ErmittleWert<string>(datensatz, "HerstellerArtNr"),
                Status = ElementStatus.Geladen
            };
        }

        /// <summary>
        /// A reversed transfer is booking type 160 with a negative quantity. Type 5 never
        /// qualifies, and the transfer statement only delivers it with positive quantities.
        /// </summary>
        private bool _IstEsEinStornoTransfer(byte buchart, int menge)
        {
            return buchart == 160 && menge < 0;
        }

        /// <summary>
        /// The mapper only reads; key checks, deletion and saving all throw NotSupportedException.
        /// </summary>
        protected override void _PruefeSchluesselFelder(ExportAuswertungsdaten element)
        {
            throw new NotSupportedException();
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(ExportAuswertungsdaten element)
        {
            throw new NotSupportedException();
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(ExportAuswertungsdaten element)
        {
            throw new NotSupportedException();
        }
    }
}

/*
 * Exports booking data as a CSV file for two report types, sales and inventory, using SQL Server
 * statements that work in three steps on one scratch table. Each report method first prepares the
 * file and a new Exlo log object. It then fills dbo.tmpPanel through _HoleAlleFuerFilter, updates
 * the moving purchase price in that table, and runs the final select with
 * _SchreibeExportdateiDirekt set. While that flag is set, ErzeugeDatenObjektAus writes each mapped
 * row as a CSV line and widens the log's period and highest booking number, and
 * _LiesDatenInListeAus keeps no rows in its list. Afterwards the file is packed and moved, the
 * filled Exlo is returned, and errors from row mapping and packing are collected in
 * AktuelleFehlermeldungen instead of being thrown.
 */
using System;
using ElvoNex.Implementationen.Edifact;
using GlobaleDefinitionen;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ElvoNex.Implementationen.Exporte;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Read-only mapper: the key check, delete and save hooks at the end all throw
    /// NotSupportedException, so only the two report methods do useful work.
    /// </summary>
    public class ExportDalrivexPanelDatenMapper : DatenMapper<DalrivexPanelDaten>, IExportDalrivexPanelDatenMapper
    {
        /// <summary>
        /// Handed to SetzeCommandTimeout on the database access object in the constructor, so it is
        /// in place before any report statement runs.
        /// </summary>
        private const int _CommandTimeout = 2000;
        private readonly IDalrivexPanelExportSchreiber _DalrivexPanelExportSchreiber;
        /// <summary>
        /// Switches between list mode (false) and direct-write mode (true). It is true only between
        /// the two assignments in each report method, or until a row fails in
        /// ErzeugeDatenObjektAus.
        /// </summary>
        private bool _SchreibeExportdateiDirekt;
        /// <summary>
        /// The five statement texts are assigned in _DefiniereZusaetzlicheSqlStatements. Each fill
        /// and final-select pair belongs to one report, and _SqlSlsInvReportUpdateTempTabelle is
        /// shared by both.
        /// </summary>
        protected string _SqlSlsReportSelectInTempTabelle;
        protected string _SqlSlsReportSelectAusTempTabelle;
        protected string _SqlSlsInvReportUpdateTempTabelle;
        protected string _SqlInvReportSelectInTempTabelle;
        protected string _SqlInvReportSelectAusTempTabelle;
        /// <summary>
        /// Log object for one report run: created in _BereiteCsvExportVor, extended row by row in
        /// _TrageExportDatenInExportLogEin, and returned to the caller.
        /// </summary>
        private Exlo _Exlo;
        /// <summary>
        /// Stays true until the first written row, so that row sets both period bounds directly
        /// instead of being compared with the default dates of a fresh Exlo.
        /// </summary>
        private bool _IstErsterSatz;

        /// <summary>
        /// Default constructor: gets the database access from DatenzugriffFabrik and creates its
        /// own file writer.
        /// </summary>
        public ExportDalrivexPanelDatenMapper()
            : this(DatenzugriffFabrik.Erzeuge<IDbZugriff>(), new DalrivexPanelExportSchreiber()) { }

        /// <summary>
        /// The database access goes to the base mapper first; the timeout is then set on that same
        /// object.
        /// </summary>
        public ExportDalrivexPanelDatenMapper(IDbZugriff dbZugriff, IDalrivexPanelExportSchreiber dalrivexPanelExportSchreiber)
            : base(dbZugriff)
        {
            dbZugriff.SetzeCommandTimeout(_CommandTimeout);
            _DalrivexPanelExportSchreiber = dalrivexPanelExportSchreiber;
        }

        /// <summary>
        /// Runs the writer's final pack-and-move step. Any exception becomes a message in
        /// AktuelleFehlermeldungen, so the report method still returns its log even when this step
        /// fails.
        /// </summary>
        private void _PackeUndVerschiebeCsvExport()
        {
            try
            {
                _DalrivexPanelExportSchreiber.PackeUndVerschiebeCsvExport();
            }
            catch (Exception ex)
            {
                AktuelleFehlermeldungen.Add(ex.Message, null);
            }
        }

        /// <summary>
        /// Reads every row and builds an object for it. The object is added to the result list only
        /// in list mode, so during a report run the list stays empty and rows are not kept in
        /// memory.
        /// </summary>
        protected override void _LiesDatenInListeAus(IDataReader reader, IList<DalrivexPanelDaten> ergebnisliste)
        {
            while (reader.Read())
            {
                DalrivexPanelDaten dalrivexPanelDaten = ErzeugeUndAktualisiereDatenObjektAus(reader);
                if (!_SchreibeExportdateiDirekt)
                {
                    ergebnisliste.Add(dalrivexPanelDaten);
                }
            }
        }

        /// <summary>
        /// The order of steps is required. The fill statement creates dbo.tmpPanel, the update
        /// needs that table, and the final select drops the table when it ends, so each fill feeds
        /// exactly one select.
        /// </summary>
        public Exlo ErmittelUndSchreibeDatenFuerSalesReport(ServerParameter parameter, IList<Filterkriterium> filter, string gruppe, string datei)
        {
            // Must run before any row is written: it opens the target file, writes the header line
            // and resets the log.
            _BereiteCsvExportVor(datei);

            // Fills dbo.tmpPanel from the sales fill statement, passing the filter list along with
            // it.
            _HoleAlleFuerFilter(parameter, filter, _SqlSlsReportSelectInTempTabelle);
            // Replaces the seeded gleitender_ek value of every row in the table with the moving
            // purchase price.
            _FuehreSqlStatementAus(parameter, _SqlSlsInvReportUpdateTempTabelle);

            // A fresh error object replaces the old one here, so messages recorded by the fill and
            // update steps are discarded and only those from writing and packing remain.
            AktuelleFehlermeldungen = new FehlerObjekt();
            // Set just before the final select and cleared right after it, so only rows from that
            // statement are written to the file.
            _SchreibeExportdateiDirekt = true;

            _FuehreSqlStatementAus(parameter, _SqlSlsReportSelectAusTempTabelle);

            _SchreibeExportdateiDirekt = false;

            // Packing runs even when a row failed earlier; such failures only stop writing and
            // leave a message.
            _PackeUndVerschiebeCsvExport();

            return _Exlo;
        }

        /// <summary>
        /// Prepares the writer with the file name and writes the header. It then replaces _Exlo and
        /// resets _IstErsterSatz, so a second report run on the same mapper starts with a clean
        /// log.
        /// </summary>
        private void _BereiteCsvExportVor(string datei)
        {
            _DalrivexPanelExportSchreiber.BereiteCsvExportVor(datei);
            _DalrivexPanelExportSchreiber.SchreibeDateikopf();

            _Exlo = new Exlo();
            _IstErsterSatz = true;
        }

        public Exlo ErmittelUndSchreibeDatenInventoryReport(ServerParameter parameter, IList<Filterkriterium> filter, string gruppe, string datei)
        {
            _BereiteCsvExportVor(datei);

            _HoleAlleFuerFilter(parameter, filter, _SqlInvReportSelectInTempTabelle);
            _FuehreSqlStatementAus(parameter, _SqlSlsInvReportUpdateTempTabelle);

            // As in the sales report, messages from the fill and update steps are dropped here.
            AktuelleFehlermeldungen = new FehlerObjekt();
            _SchreibeExportdateiDirekt = true;

            _FuehreSqlStatementAus(parameter, _SqlInvReportSelectAusTempTabelle);

            _SchreibeExportdateiDirekt = false;

            _PackeUndVerschiebeCsvExport();

            return _Exlo;
        }

        /// <summary>
        /// Defines the statement texts used by both report methods. The column aliases of both
        /// final selects must match the names read in ErzeugeDatenObjektAus.
        /// </summary>
        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            #region _SqlSlsReportSelectInTempTabelle
            // Sales fill: drops any leftover dbo.tmpPanel and copies the client's (@Mandant)
            // booking rows with stock types F, B, D or T, leaving out booking types 1 and 18. The
            // <<PlatzhalterWhere>> marker follows the fixed conditions. gleitender_ek starts at a
            // large literal, which fixes its decimal type for SELECT INTO; the update later
            // overwrites it.
            _SqlSlsReportSelectInTempTabelle = @"
IF OBJECT_ID(N'dbo.tmpPanel') IS NOT NULL
	DROP TABLE dbo.tmpPanel

SELECT bkor_nummer, bkor_buchart, bkor_budat, bkor_mandant, bkor_key_fili, bkor_key_fili2, bkor_key_lief, bkor_key_saison_agru, 
       bkor_warengrp, bkor_key_agru, bkor_key_aaus, bkor_pos_ref, bkor_trademark, bkor_farbe, bkor_gg,
       bkor_vk_soll_charge_brutto,
       bkor_vk_akt_brutto,
       bkor_menge,
       bkor_ek_brutto,
       bkor_ek_netto,
       bkor_vk_ist_brutto,
       bkor_bestandsart, 
	   100000000.00 AS gleitender_ek,
       bkor_kasse,
       bkor_key_kast,
       bkor_BonNr
       INTO tmpPanel
  FROM dbo.bkor WITH (NOLOCK)
  LEFT JOIN dbo.grps WITH (NOLOCK)
    ON grps_mandant = bkor_mandant
   AND grps_gg      = bkor_gg
   AND grps_pos_ref = bkor_pos_ref
  LEFT JOIN dbo.trmk WITH (NOLOCK)
    ON trmk_mandant   = bkor_mandant
   AND trmk_trademark = bkor_trademark
  LEFT JOIN dbo.sais WITH (NOLOCK)
    ON sais_mandant    = bkor_mandant
   AND sais_key_saison = bkor_key_saison_agru
 WHERE bkor_mandant    = @Mandant
   AND bkor_bestandsart IN ('F', 'B', 'D', 'T')
   AND bkor_buchart NOT IN (1, 18)
 <<PlatzhalterWhere>>";
            #endregion

            #region _SqlSlsReportSelectAusTempTabelle
            // Sales final select: for stock type F, article data comes from furn, otherwise from
            // agru, chosen by the type condition in each join. Identnummer pads the article key to
            // 6 and variant key to 2 digits: 1234 and 5 give 00123405. Barcodeinhalt adds a
            // 2-digit client in front and a 2-digit position in back: 1, 1234, 5, 7 give
            // 010012340507. Both are empty for F. A branch GLN that is null or empty falls back to
            // the client GLN. The tax rate is the latest mwst_ab not after now for the branch
            // country. Rows are sorted by booking number, and the table is dropped at the end.
            _SqlSlsReportSelectAusTempTabelle = @"
SELECT CASE bkor_bestandsart WHEN 'F' THEN ''
                                      ELSE RIGHT('000000' + CONVERT(VARCHAR(10), agru_key_agru), 6) + RIGHT('00' + CONVERT(VARCHAR(4), aaus_key_aaus), 2) 
                              END AS 'Identnummer',
       CASE bkor_bestandsart WHEN 'F' THEN CONVERT(VARCHAR(16), furn_furnitur) ELSE agru_anr END AS 'Artikelnummer',
       ISNULL(aaus_lianr, '') AS 'Herstellerartikelnummer',
       CASE bkor_bestandsart WHEN 'F' THEN furn_bez ELSE agru_bez END AS 'Artikelname',
       ISNULL(farb_bez, '') AS 'Farbe',
       ISNULL(ISNULL(attr_farb_bez, aaus_eigenschaft1), '') AS 'HerstellerFarbbezeichnung',	
       ISNULL(agru_gg, '') AS 'Groessengang',
       ISNULL(grps_groesse, '') AS 'Groesse',
       ISNULL(trmk_bez, lief_kurz) AS 'Marke',
       ISNULL(sais_bez, '') AS 'Saison',
       ISNULL(aean_ean13, '') AS 'Ean',
       ISNULL(aean_originalgroesse, '') AS 'AeanOriginalgroesse',
       ISNULL(mans_hauswaer, '') AS 'Waehrung',
       bkor_vk_soll_charge_brutto AS 'Preis',
       bkor_vk_akt_brutto AS 'ReduzierterPreis',
       bkor_vk_soll_charge_brutto AS 'Grundpreis',
       bkor_menge AS 'Vorgangsmenge',
       ISNULL(mwst_proz, 0) AS 'Steuersatz',
       bkor_pos_ref AS 'PosRef',
       CASE WHEN A.fili_ilnummer IS NULL THEN mans_ilnummer WHEN A.fili_ilnummer = '' THEN mans_ilnummer ELSE A.fili_ilnummer END AS 'FilialGln', 
       ISNULL(lief_ilnummer, '') AS 'HerstellerGln',
       ISNULL(grps_druck, '') AS 'DruckGroesse',
       ISNULL(grps_originalgroesse, '') AS 'GrpsOriginalgroesse',
       A.fili_kurz AS 'FilialBezeichnung',
       lief_kurz AS 'Herstellername',
       ISNULL(aaus_nos_aktiv, 0) AS 'NosKennzeichen',
       ISNULL(bkor_warengrp, '') AS 'Warengruppe',
       ISNULL(wgru_bez, '') AS 'WarengruppenBezeichnung',
       ISNULL(agru_Fedas, '') AS 'Fedas', 
       ISNULL(ftext_Bez, '') AS 'FedasBezeichnung', 
       CASE bkor_bestandsart WHEN 'F' THEN ''
                                      ELSE RIGHT('00' + CONVERT(VARCHAR(4), bkor_mandant), 2) 
                                         + RIGHT('000000' + CONVERT(VARCHAR(10), agru_key_agru), 6) 
                                         + RIGHT('00' + CONVERT(VARCHAR(4), aaus_key_aaus), 2) 
                                         + RIGHT('00' + CONVERT(VARCHAR(2), bkor_pos_ref), 2) 
                              END AS 'Barcodeinhalt',
       bkor_ek_brutto AS 'EkBrutto',
       bkor_ek_netto AS 'EkNetto',
       bkor_vk_ist_brutto AS 'VkIst',
       bkor_budat AS 'BuchungsDatum',
       bkor_buchart AS 'BkorBuchart',
       bkor_nummer AS 'BkorNummer',
       gleitender_ek AS 'GleitenderEk',
       CONVERT(int, A.fili_fili) AS 'Filiale',
       ISNULL(bkor_kasse, 0) AS 'Kasse',
       ISNULL(bkor_key_kast, 0) AS 'Kassenstart',
       ISNULL(bkor_BonNr, 0) AS 'BonNummer',
       gebe_Fedas AS GebeFedas,
	   lief_lief AS LieferantenId,
	   attr_bild_id AS AttrBildId,
       CASE WHEN B.fili_ilnummer IS NULL THEN mans_ilnummer WHEN B.fili_ilnummer = '' THEN mans_ilnummer ELSE B.fili_ilnummer END AS 'PartnerFilialGln',
       attr_vedes_lieferantenanr AS 'Grosshandelsartikelnummer'
  FROM tmpPanel
  LEFT JOIN dbo.furn WITH (NOLOCK)
    ON furn_mandant  = bkor_mandant
   AND furn_furnitur = bkor_key_agru
   AND bkor_bestandsart = 'F'
  LEFT JOIN dbo.agru WITH (NOLOCK)
    ON agru_mandant  = bkor_mandant
   AND agru_key_agru = bkor_key_agru
   AND bkor_bestandsart != 'F'
  LEFT JOIN dbo.aaus WITH (NOLOCK)
    ON aaus_mandant  = bkor_mandant
   AND aaus_key_agru = bkor_key_agru
   AND aaus_key_aaus = bkor_key_aaus
  LEFT JOIN dbo.attr WITH (NOLOCK)
    ON attr_mandant  = bkor_mandant
   AND attr_key_agru = bkor_key_agru
   AND attr_key_aaus = bkor_key_aaus
  LEFT JOIN dbo.farb WITH (NOLOCK)
    ON farb_mandant = bkor_mandant
   AND farb_farbe   = bkor_farbe
  LEFT JOIN dbo.grps WITH (NOLOCK)
    ON grps_mandant = bkor_mandant
   AND grps_gg      = bkor_gg
   AND grps_pos_ref = bkor_pos_ref
  LEFT JOIN dbo.trmk WITH (NOLOCK)
    ON trmk_mandant   = bkor_mandant
   AND trmk_trademark = bkor_trademark
  LEFT JOIN dbo.sais WITH (NOLOCK)
    ON sais_mandant    = bkor_mandant
   AND sais_key_saison = bkor_key_saison_agru
  LEFT JOIN dbo.lief WITH (NOLOCK)
    ON lief_mandant  = bkor_mandant
   AND lief_key_lief = bkor_key_lief
  LEFT JOIN dbo.aean WITH (NOLOCK)
    ON aean_mandant  =  bkor_mandant
   AND aean_key_agru =  bkor_key_agru
   AND aean_key_aaus =  bkor_key_aaus
   AND aean_pos_ref  =  bkor_pos_ref
   AND aean_key_lief IS NOT NULL
  LEFT JOIN dbo.mans WITH (NOLOCK)
    ON mans_mandant = bkor_mandant
  LEFT JOIN dbo.fili A WITH (NOLOCK)
    ON A.fili_mandant  = bkor_mandant
   AND A.fili_key_fili = bkor_key_fili
  LEFT JOIN dbo.fili B WITH (NOLOCK)
    ON B.fili_mandant  = bkor_mandant
   AND B.fili_key_fili = bkor_key_fili2
  LEFT JOIN dbo.mwst WITH (NOLOCK)
    ON mwst_mandant  = bkor_mandant
   AND mwst_key_mwkz = ISNULL(agru_key_mwkz, furn_key_mwkz)
   AND mwst_land     = A.fili_land
   AND mwst_ab       = (SELECT MAX(mwst_ab)
                          FROM dbo.mwst m WITH (NOLOCK)
                         WHERE m.mwst_mandant  =  bkor_mandant
                           AND m.mwst_key_mwkz =  mwst.mwst_key_mwkz
                           AND m.mwst_land     =  A.fili_land
                           AND m.mwst_ab       <= GETDATE())
  LEFT JOIN dbo.wgru WITH (NOLOCK)
    ON wgru_mandant  = bkor_mandant
   AND wgru_warengrp = agru_warengrp
  LEFT JOIN dbo.ftext WITH (NOLOCK)
    ON ftext_mandant = bkor_mandant
   AND ftext_fkat    = agru_fkat 
   AND ftext_ferl    = agru_ferl 
   AND ftext_fhpt    = agru_fhpt 
   AND ftext_funt    = agru_funt
  LEFT JOIN dbo.gebe WITH (NOLOCK)
    ON gebe_mandant  = agru_mandant
   AND gebe_key_gebe = agru_key_gebe
ORDER BY bkor_nummer

IF OBJECT_ID(N'dbo.tmpPanel') IS NOT NULL
	DROP TABLE dbo.tmpPanel";
            #endregion

            #region _SqlInvReportSelectInTempTabelle
            // Inventory fill: only stock type B, leaving out booking type 18, summed per article,
            // variant, position, branch and price set. Groups whose quantity nets to 0 are dropped
            // by HAVING. The evaluation price takes the column name bkor_vk_akt_brutto, and
            // register, shift and receipt columns are filled with zeros. This gives the table the
            // column names the shared update and the inventory select read.
            _SqlInvReportSelectInTempTabelle = @"
IF OBJECT_ID(N'dbo.tmpPanel') IS NOT NULL
	DROP TABLE dbo.tmpPanel

SELECT bkor_mandant, bkor_key_agru, bkor_key_aaus, bkor_pos_ref, bkor_key_fili,
       bkor_vk_soll_charge_brutto,
       bkor_vk_auswert_brutto AS bkor_vk_akt_brutto,
       SUM(bkor_menge) AS bkor_menge,
       bkor_ek_brutto,
       bkor_ek_netto,
       0.00 AS bkor_vk_ist_brutto,
       bkor_bestandsart,
       CONVERT(SMALLDATETIME, @FP1) AS 'BuchungsDatum',
       100000000.00 AS gleitender_ek,
       CONVERT(TINYINT, 0) AS bkor_kasse,
       CONVERT(INT, 0) AS bkor_key_kast,
       CONVERT(INT, 0) AS bkor_BonNr
       INTO tmpPanel
  FROM dbo.bkor WITH (NOLOCK)
  LEFT JOIN dbo.grps WITH (NOLOCK)
    ON grps_mandant = bkor_mandant
   AND grps_gg      = bkor_gg
   AND grps_pos_ref = bkor_pos_ref
  LEFT JOIN dbo.trmk WITH (NOLOCK)
    ON trmk_mandant   = bkor_mandant
   AND trmk_trademark = bkor_trademark
  LEFT JOIN dbo.sais WITH (NOLOCK)
    ON sais_mandant    = bkor_mandant
   AND sais_key_saison = bkor_key_saison_agru
 WHERE bkor_mandant    = @Mandant
   AND bkor_bestandsart IN ('B')
   AND bkor_buchart NOT IN (18)
 <<PlatzhalterWhere>>
 GROUP BY bkor_mandant, bkor_key_agru, bkor_key_aaus, bkor_pos_ref, bkor_key_fili,
       bkor_vk_soll_charge_brutto,
       bkor_vk_auswert_brutto,
       bkor_vk_soll_charge_brutto,
       bkor_ek_brutto,
       bkor_ek_netto,
       bkor_bestandsart
 HAVING SUM(bkor_menge) <> 0";
            #endregion

            #region _SqlSlsInvReportUpdateTempTabelle

            // Sets gleitender_ek to the quantity-weighted average net purchase price of the same
            // article, variant and position over booking type 4, stock type B, rounded to 2
            // places. Example: 2 units at 10.00 and 3 at 12.50 give 57.50 / 5 = 11.50. HAVING
            // prevents division by a zero total; with no matching rows ISNULL gives 0. Both fill
            // statements must therefore keep the client, article, variant and position columns.
            _SqlSlsInvReportUpdateTempTabelle = @"
UPDATE dbo.tmpPanel
   SET gleitender_ek = ISNULL((SELECT ROUND(SUM(bkor_menge * bkor_ek_netto) / SUM(bkor_menge), 2)
								 FROM dbo.bkor B WITH (NOLOCK)
								WHERE B.bkor_bestandsart IN ('B')
								  AND B.bkor_buchart = 4
								  AND B.bkor_mandant  = tmpPanel.bkor_mandant
								  AND B.bkor_key_agru = tmpPanel.bkor_key_agru
								  AND B.bkor_key_aaus = tmpPanel.bkor_key_aaus
								  AND B.bkor_pos_ref  = tmpPanel.bkor_pos_ref 
							   HAVING SUM(bkor_menge) <> 0), 0)";

            #endregion

            #region _SqlInvReportSelectAusTempTabelle

            // Inventory final select: the table has no size-range, colour, brand, season or
            // supplier columns. Those joins therefore use the article master (agru_gg, aaus_farbe,
            // agru_Trademark, agru_key_saison, agru_key_lief). Booking type, booking number and
            // partner GLN are constant, rows are sorted by article number and position, and the
            // table is dropped at the end.
            _SqlInvReportSelectAusTempTabelle = @"
SELECT RIGHT('000000' + CONVERT(VARCHAR(10), agru_key_agru), 6) + RIGHT('00' + CONVERT(VARCHAR(4), aaus_key_aaus), 2) AS 'Identnummer',
       agru_anr AS 'Artikelnummer',
       aaus_lianr AS 'Herstellerartikelnummer',
       agru_bez AS 'Artikelname',
       ISNULL(farb_bez, '') AS 'Farbe',
       ISNULL(ISNULL(attr_farb_bez, aaus_eigenschaft1), '') AS 'HerstellerFarbbezeichnung',	
       agru_gg AS 'Groessengang',
       grps_groesse AS 'Groesse',
       ISNULL(trmk_bez, lief_kurz) AS 'Marke',
       ISNULL(sais_bez, '') AS 'Saison',
       ISNULL(aean_ean13, '') AS 'Ean',
       ISNULL(aean_originalgroesse, '') AS 'AeanOriginalgroesse',
       ISNULL(mans_hauswaer, '') AS 'Waehrung',
       bkor_vk_soll_charge_brutto AS 'Preis',
       bkor_vk_akt_brutto AS 'ReduzierterPreis',
       bkor_vk_soll_charge_brutto AS 'Grundpreis',
       bkor_menge AS 'Vorgangsmenge',
       mwst_proz AS 'Steuersatz',
       bkor_pos_ref AS 'PosRef',
       CASE WHEN fili_ilnummer IS NULL THEN mans_ilnummer WHEN fili_ilnummer = '' THEN mans_ilnummer ELSE fili_ilnummer END AS 'FilialGln', 
       lief_ilnummer AS 'HerstellerGln',
       grps_druck AS 'DruckGroesse',
       ISNULL(grps_originalgroesse, '') AS 'GrpsOriginalgroesse',
       fili_kurz AS 'FilialBezeichnung',
       lief_kurz AS 'Herstellername',
       aaus_nos_aktiv AS 'NosKennzeichen',
       agru_warengrp AS 'Warengruppe',
       wgru_bez AS 'WarengruppenBezeichnung',
       ISNULL(agru_Fedas, '') AS 'Fedas', 
       ftext_Bez AS 'FedasBezeichnung', 
       RIGHT('00' + CONVERT(VARCHAR(4), bkor_mandant), 2) + RIGHT('000000' + CONVERT(VARCHAR(10), agru_key_agru), 6) + RIGHT('00' + CONVERT(VARCHAR(4), aaus_key_aaus), 2) + RIGHT('00' + CONVERT(VARCHAR(2), bkor_pos_ref), 2) AS 'Barcodeinhalt',
       bkor_ek_brutto AS 'EkBrutto',
       bkor_ek_netto AS 'EkNetto',
       bkor_vk_ist_brutto AS 'VkIst',
       BuchungsDatum,
       CONVERT(TINYINT, 0) AS 'BkorBuchart',
       CONVERT(INT, 0) AS 'BkorNummer',
	   gleitender_ek AS 'GleitenderEk',
       CONVERT(int, fili_fili) AS 'Filiale',
       bkor_kasse AS 'Kasse',
       bkor_key_kast AS 'Kassenstart',
       bkor_BonNr AS 'BonNummer',
       gebe_Fedas AS GebeFedas,
	   lief_lief AS LieferantenId,
	   attr_bild_id AS AttrBildId,
       CONVERT(varchar, '') AS 'PartnerFilialGln',
       attr_vedes_lieferantenanr AS 'Grosshandelsartikelnummer'
  FROM dbo.tmpPanel
  LEFT JOIN dbo.agru WITH (NOLOCK)
    ON agru_mandant  = bkor_mandant
   AND agru_key_agru = bkor_key_agru
  LEFT JOIN dbo.aaus WITH (NOLOCK)
    ON aaus_mandant  = bkor_mandant
   AND aaus_key_agru = bkor_key_agru
   AND aaus_key_aaus = bkor_key_aaus
  LEFT JOIN dbo.attr WITH (NOLOCK)
    ON attr_mandant  = bkor_mandant
   AND attr_key_agru = bkor_key_agru
   AND attr_key_aaus = bkor_key_aaus
  LEFT JOIN dbo.farb WITH (NOLOCK)
    ON farb_mandant = bkor_mandant
   AND farb_farbe   = aaus_farbe
  LEFT JOIN dbo.grps WITH (NOLOCK)
    ON grps_mandant = bkor_mandant
   AND grps_gg      = agru_gg
   AND grps_pos_ref = bkor_pos_ref
  LEFT JOIN dbo.trmk WITH (NOLOCK)
    ON trmk_mandant   = bkor_mandant
   AND trmk_trademark = agru_Trademark
  LEFT JOIN dbo.sais WITH (NOLOCK)
    ON sais_mandant    = bkor_mandant
   AND sais_key_saison = agru_key_saison
  LEFT JOIN dbo.lief WITH (NOLOCK)
    ON lief_mandant  = bkor_mandant
   AND lief_key_lief = agru_key_lief
  LEFT JOIN dbo.aean WITH (NOLOCK)
    ON aean_mandant  =  bkor_mandant
   AND aean_key_agru =  bkor_key_agru
   AND aean_key_aaus =  bkor_key_aaus
   AND aean_pos_ref  =  bkor_pos_ref
   AND aean_key_lief IS NOT NULL
  LEFT JOIN dbo.mans WITH (NOLOCK)
    ON mans_mandant = bkor_mandant
  LEFT JOIN dbo.fili WITH (NOLOCK)
    ON fili_mandant  = bkor_mandant
   AND fili_key_fili = bkor_key_fili
  LEFT JOIN dbo.mwst WITH (NOLOCK)
    ON mwst_mandant  = bkor_mandant
   AND mwst_key_mwkz = agru_key_mwkz
   AND mwst_land     = fili_land
   AND mwst_ab       = (SELECT MAX(mwst_ab)
                          FROM dbo.mwst WITH (NOLOCK)
                         WHERE mwst_mandant  =  bkor_mandant
                           AND mwst_key_mwkz =  agru_key_mwkz
                           AND mwst_land     =  fili_land
                           AND mwst_ab       <= GETDATE())
  LEFT JOIN dbo.wgru WITH (NOLOCK)
    ON wgru_mandant  = bkor_mandant
   AND wgru_warengrp = agru_warengrp
  LEFT JOIN dbo.ftext WITH (NOLOCK)
    ON ftext_mandant = bkor_mandant
   AND ftext_fkat    = agru_fkat 
   AND ftext_ferl    = agru_ferl 
   AND ftext_fhpt    = agru_fhpt 
   AND ftext_funt    = agru_funt
  LEFT JOIN dbo.gebe WITH (NOLOCK)
    ON gebe_mandant  = agru_mandant
   AND gebe_key_gebe = agru_key_gebe
ORDER BY agru_anr, bkor_pos_ref

IF OBJECT_ID(N'dbo.tmpPanel') IS NOT NULL
	DROP TABLE dbo.tmpPanel";

            #endregion
        }

        /// <summary>
        /// No generated statements are needed; all statements come from
        /// _DefiniereZusaetzlicheSqlStatements.
        /// </summary>
        protected override void _DefiniereGenerierteSqlStatements()
        {
        }
        /// <summary>
        /// Maps one result row by column alias into a DalrivexPanelDaten. In direct-write mode it
        /// also writes the row and updates the log. Errors are recorded, not thrown.
        /// </summary>
        public override DalrivexPanelDaten ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            DalrivexPanelDaten dalrivexPanelDaten = null;

            try
            {
                // The .NET types must fit the SQL types: PosRef, Kasse and BkorBuchart are read as
                // byte, which is why the inventory select converts its constant columns to
                // TINYINT.
                dalrivexPanelDaten = new DalrivexPanelDaten
                {
                    Identnummer = _ErmittleWert<string>(datensatz, "Identnummer"),
                    Artikelnummer = _ErmittleWert<string>(datensatz, "Artikelnummer"),
                    Herstellerartikelnummer = _ErmittleWert<string>(datensatz, "Herstellerartikelnummer"),
                    Artikelname = _ErmittleWert<string>(datensatz, "Artikelname"),
                    Farbe = _ErmittleWert<string>(datensatz, "Farbe"),
                    HerstellerFarbbezeichnung = _ErmittleWert<string>(datensatz, "HerstellerFarbbezeichnung"),
                    Groessengang = _ErmittleWert<string>(datensatz, "Groessengang"),
                    Groesse = _ErmittleWert<string>(datensatz, "Groesse"),
                    Marke = _ErmittleWert<string>(datensatz, "Marke"),
                    Saison = _ErmittleWert<string>(datensatz, "Saison"),
                    Ean = _ErmittleWert<string>(datensatz, "Ean"),
                    Waehrung = _ErmittleWert<string>(datensatz, "Waehrung"),
                    Preis = _ErmittleWert<decimal>(datensatz, "Preis"),
                    ReduzierterPreis = _ErmittleWert<decimal>(datensatz, "ReduzierterPreis"),
                    Grundpreis = _ErmittleWert<decimal>(datensatz, "Grundpreis"),
                    Vorgangsmenge = _ErmittleWert<decimal>(datensatz, "Vorgangsmenge"),
                    Steuersatz = _ErmittleWert<decimal>(datensatz, "Steuersatz"),
                    PosRef = _ErmittleWert<byte>(datensatz, "PosRef"),
                    HerstellerGln = _ErmittleWert<string>(datensatz, "HerstellerGln"),
                    DruckGroesse = _ErmittleWert<string>(datensatz, "DruckGroesse"),
                    FilialGln = _ErmittleWert<string>(datensatz, "FilialGln"),
                    FilialBezeichnung = _ErmittleWert<string>(datensatz, "FilialBezeichnung"),
                    Herstellername = _ErmittleWert<string>(datensatz, "Herstellername"),
                    NosKennzeichen = _ErmittleWert<bool>(datensatz, "NosKennzeichen"),
                    Warengruppe = _ErmittleWert<string>(datensatz, "Warengruppe"),
                    WarengruppenBezeichnung = _ErmittleWert<string>(datensatz, "WarengruppenBezeichnung"),
                    Fedas = _ErmittleWert<string>(datensatz, "Fedas"),
                    GebeFedas = _ErmittleWert<bool>(datensatz, "GebeFedas"),
                    FedasBezeichnung = _ErmittleWert<string>(datensatz, "FedasBezeichnung"),
                    Barcodeinhalt = _ErmittleWert<string>(datensatz, "Barcodeinhalt"),
                    EkBrutto = _ErmittleWert<decimal>(datensatz, "EkBrutto"),
                    EkNetto = _ErmittleWert<decimal>(datensatz, "EkNetto"),
                    VkIst = _ErmittleWert<decimal>(datensatz, "VkIst"),
                    BuchungsDatum = _ErmittleWert<DateTime>(datensatz, "BuchungsDatum"),
                    BkorBuchart = _ErmittleWert<byte>(datensatz, "BkorBuchart"),
                    BkorNummer = _ErmittleWert<int>(datensatz, "BkorNummer"),
                    GleitenderEk = _ErmittleWert<decimal>(datensatz, "GleitenderEk"),
                    AeanOriginalgroesse = _ErmittleWert<string>(datensatz, "AeanOriginalgroesse"),
                    GrpsOriginalgroesse = _ErmittleWert<string>(datensatz, "GrpsOriginalgroesse"),
                    Filiale = _ErmittleWert<int>(datensatz, "Filiale"),
                    Kasse = _ErmittleWert<byte>(datensatz, "Kasse"),
                    Kassenstart = _ErmittleWert<int>(datensatz, "Kassenstart"),
                    BonNummer = _ErmittleWert<int>(datensatz, "BonNummer"),
                    LieferantenId = _ErmittleWert<decimal>(datensatz, "LieferantenId"),
                    AttrBildId = _ErmittleWert<decimal>(datensatz, "AttrBildId"),
                    PartnerFilialGln = _ErmittleWert<string>(datensatz, "PartnerFilialGln"),
                    Grosshandelsartikelnummer = _ErmittleWert<string>(datensatz, "Grosshandelsartikelnummer"),
                    Status = ElementStatus.Unveraendert
                };

                // Writing comes before the log update, so the log only covers rows whose CSV line
                // was written without an exception.
                if (_SchreibeExportdateiDirekt)
                {
                    _DalrivexPanelExportSchreiber.SchreibeCsvZeile(dalrivexPanelDaten);
                    _TrageExportDatenInExportLogEin(dalrivexPanelDaten);
                }
            }
            catch (Exception ex)
            {
                // If the object was already built, the failure came from writing or logging, so
                // its text is included in the message.
                string meldung = dalrivexPanelDaten == null ? $"ExportDalrivexPanelDatenMapper: {ex.Message}" : $"ExportDalrivexPanelDatenMapper: {dalrivexPanelDaten}, {ex.Message}";

                // Switching off direct-write mode stops file writing and log updates for all later
                // rows of this run.
                _SchreibeExportdateiDirekt = false;
                AktuelleFehlermeldungen.Add(meldung, null);
            }

            // Null when building the object failed.
            return dalrivexPanelDaten;
        }

        /// <summary>
        /// Widens the log's period to the earliest and latest booking date and tracks the highest
        /// booking number. Example: dates 3rd, 1st, 5th give von = 1st and bis = 5th.
        /// </summary>
        private void _TrageExportDatenInExportLogEin(DalrivexPanelDaten dalrivexPanelDaten)
        {
            // DateTime.Compare(a, b) < 0 means a is earlier, so the stored lower bound is kept
            // only when it is earlier than the row's date.
            _Exlo.exlo_zeitraum_von = _IstErsterSatz ? dalrivexPanelDaten.BuchungsDatum : (DateTime.Compare(_Exlo.exlo_zeitraum_von, dalrivexPanelDaten.BuchungsDatum) < 0 ? _Exlo.exlo_zeitraum_von : dalrivexPanelDaten.BuchungsDatum);
            _Exlo.exlo_zeitraum_bis = _IstErsterSatz ? dalrivexPanelDaten.BuchungsDatum : (DateTime.Compare(_Exlo.exlo_zeitraum_bis, dalrivexPanelDaten.BuchungsDatum) < 0 ? dalrivexPanelDaten.BuchungsDatum : _Exlo.exlo_zeitraum_bis);
            // Inventory rows all carry BkorNummer 0, so only sales rows can raise this value.
            _Exlo.exlo_bkor_nummer_bis = Math.Max(_Exlo.exlo_bkor_nummer_bis, dalrivexPanelDaten.BkorNummer);

            _IstErsterSatz = false;
        }

        /// <summary>
        /// The mapper never saves or deletes, so the key check is rejected.
        /// </summary>
        protected override void _PruefeSchluesselFelder(DalrivexPanelDaten element)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Delete parameters are not supported; any call raises NotSupportedException.
        /// </summary>
        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(DalrivexPanelDaten element)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Save parameters are not supported either; any call raises NotSupportedException.
        /// </summary>
        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(DalrivexPanelDaten element)
        {
            throw new NotSupportedException();
        }
    }
}

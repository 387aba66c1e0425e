-- Schema of the ERP tables this code reads and writes (T-SQL; batches end with GO).

CREATE TABLE dbo.eccl (
    eccl_gln varchar(20) NOT NULL PRIMARY KEY,
    eccl_id varchar(35) NULL,
    eccl_bez varchar(50) NULL)
GO
CREATE TABLE dbo.exli (
    exli_key_exli int NOT NULL,
    exli_mandant tinyint NOT NULL,
    exli_empfaenger varchar(35) NULL,
    exli_exporttyp varchar(20) NULL,
    exli_exportgruppe varchar(20) NULL,
    exli_aktiv bit NOT NULL,
    exli_tage_vervollstaendigen bit NOT NULL,
    exli_frequenz tinyint NOT NULL,
    exli_uhrzeit datetime NULL,
    exli_zeitraum smallint NOT NULL,
    exli_tag tinyint NOT NULL,
    PRIMARY KEY (exli_key_exli, exli_mandant))
GO
CREATE TABLE dbo.exps (
    exps_mandant tinyint NOT NULL,
    exps_lfdnr int NOT NULL,
    exps_key_fili int NOT NULL,
    exps_kasse tinyint NOT NULL,
    exps_exportdatum datetime NULL,
    exps_dateiname varchar(100) NULL,
    PRIMARY KEY (exps_mandant, exps_lfdnr, exps_key_fili, exps_kasse))
GO
CREATE TABLE dbo.exzl (
    exzl_mandant tinyint NOT NULL,
    exzl_lieferant varchar(20) NOT NULL,
    exzl_exportgruppe varchar(20) NOT NULL,
    exzl_key_lief int NULL,
    exzl_aktiv bit NOT NULL,
    exzl_startdatum datetime NULL,
    exzl_enddatum datetime NULL,
    PRIMARY KEY (exzl_mandant, exzl_lieferant, exzl_exportgruppe))
GO
CREATE TABLE dbo.fifk (
    fifk_mandant tinyint NOT NULL,
    fifk_key_fili int NOT NULL,
    fifk_kasse tinyint NOT NULL,
    fifk_konto varchar(50) NULL,
    fifk_kostenstelle varchar(50) NULL,
    fifk_editor smallint NULL,
    fifk_editdat datetime NULL,
    fifk_anlagedatum datetime NULL,
    PRIMARY KEY (fifk_mandant, fifk_key_fili, fifk_kasse))
GO
CREATE TABLE dbo.fiko (
    fiko_mandant tinyint NOT NULL,
    fiko_posart int NOT NULL,
    fiko_mwstkz int NOT NULL,
    fiko_mwst_land varchar(3) NOT NULL,
    fiko_mwst_prozent decimal(5,2) NOT NULL,
    fiko_bezeichnung varchar(30) NOT NULL,
    fiko_schluessel int NULL,
    fiko_konto varchar(50) NULL,
    fiko_editor smallint NULL,
    fiko_editdat datetime NULL,
    PRIMARY KEY (fiko_mandant, fiko_posart, fiko_mwstkz, fiko_mwst_land, fiko_mwst_prozent, fiko_bezeichnung))
GO
CREATE TABLE dbo.fkfi (
    fkfi_mandant tinyint NOT NULL,
    fkfi_key_fili int NOT NULL,
    fkfi_mandantennr int NULL,
    fkfi_kostenstelle int NULL,
    fkfi_konto int NULL,
    fkfi_editor smallint NULL,
    fkfi_editdat datetime NULL,
    PRIMARY KEY (fkfi_mandant, fkfi_key_fili))
GO
CREATE TABLE dbo.taum (
    taum_id int NOT NULL PRIMARY KEY,
    taum_mandant tinyint NOT NULL,
    taum_datum datetime NULL,
    taum_key_fili int NULL,
    taum_kasse tinyint NULL,
    taum_wgru_warengrp varchar(6) NULL,
    taum_bonnr varchar(50) NULL,
    taum_key_pers int NULL,
    taum_vk_ist decimal(18,2) NULL,
    taum_ek_netto decimal(18,2) NULL,
    taum_menge int NULL,
    taum_key_agru int NULL,
    taum_lianr varchar(50) NULL)
GO
CREATE TABLE dbo.opti (
    opti_option int NOT NULL,
    opti_pcname varchar(50) NOT NULL DEFAULT '',
    opti_bezeichnung varchar(100) NULL,
    opti_typ varchar(20) NULL,
    opti_wert varchar(500) NULL,
    opti_systemweit bit NULL,
    opti_editdat datetime NULL,
    PRIMARY KEY (opti_option, opti_pcname))
GO
CREATE TABLE dbo.fili (
    fili_mandant tinyint NOT NULL,
    fili_key_fili int NOT NULL,
    fili_fili decimal(6,0) NOT NULL,
    fili_ilnummer varchar(20) NULL,
    fili_kurz varchar(20) NULL,
    fili_land varchar(3) NULL,
    fili_aktiv bit NULL,
    fili_onlinefiliale bit NULL,
    fili_ztlg bit NULL,
    fili_kommissionslager bit NULL,
    fili_memo varchar(500) NULL,
    fili_leitwaer varchar(3) NULL,
    fili_editdat datetime NULL,
    fili_deldat datetime NULL,
    PRIMARY KEY (fili_mandant, fili_key_fili))
GO
CREATE TABLE dbo.mans (
    mans_mandant tinyint NOT NULL PRIMARY KEY,
    mans_ilnummer varchar(20) NULL,
    mans_hauswaer varchar(3) NULL)
GO
CREATE TABLE dbo.pers (
    pers_mandant tinyint NOT NULL,
    pers_key_pers int NOT NULL,
    pers_pers decimal(6,0) NOT NULL,
    pers_key_fili int NULL,
    pers_deldat datetime NULL,
    pers_austr_datum datetime NULL,
    pers_editdat datetime NULL,
    PRIMARY KEY (pers_mandant, pers_key_pers))
GO
CREATE TABLE dbo.exlo (
    exlo_mandant tinyint NOT NULL,
    exlo_exporttyp varchar(20) NOT NULL,
    exlo_exportgruppe varchar(20) NOT NULL,
    exlo_lieferant varchar(20) NOT NULL,
    exlo_dateinr int NOT NULL,
    exlo_empfaenger varchar(35) NULL,
    exlo_nachrichtennr int NOT NULL,
    exlo_bkor_nummer_bis int NOT NULL,
    exlo_zeitraum_von datetime NULL,
    exlo_zeitraum_bis datetime NULL,
    exlo_sendedatum datetime NULL,
    PRIMARY KEY (exlo_mandant, exlo_exporttyp, exlo_exportgruppe, exlo_lieferant, exlo_dateinr))
GO
CREATE TABLE dbo.edem (
    edem_edem decimal(6,0) NOT NULL PRIMARY KEY,
    edem_format varchar(20) NOT NULL,
    edem_server1 varchar(100) NULL,
    edem_port int NULL,
    edem_benutzer varchar(50) NULL,
    edem_passwort varchar(50) NULL,
    edem_pfad varchar(200) NULL,
    edem_pfad_bilder varchar(200) NULL)
GO
CREATE TABLE dbo.scri (
    scri_mandant tinyint NOT NULL,
    scri_script varchar(200) NOT NULL,
    scri_frequenz tinyint NOT NULL,
    scri_wochentag tinyint NULL,
    scri_letzteausfuehrung datetime NULL,
    scri_csvdateiname_mit_datum bit NOT NULL,
    scri_ergebnis_mit_kopf bit NOT NULL,
    scri_edem_edem decimal(6,0) NULL,
    scri_autoscript bit NOT NULL,
    PRIMARY KEY (scri_mandant, scri_script))
GO
CREATE TABLE dbo.bkor (
    bkor_nummer int NOT NULL,
    bkor_mandant tinyint NOT NULL,
    bkor_buchart tinyint NOT NULL,
    bkor_bestandsart char(1) NOT NULL,
    bkor_budat datetime NOT NULL,
    bkor_key_fili int NULL,
    bkor_key_fili2 int NULL,
    bkor_key_lief int NULL,
    bkor_key_agru int NULL,
    bkor_key_aaus int NULL,
    bkor_pos_ref tinyint NULL,
    bkor_key_saison_agru int NULL,
    bkor_trademark int NULL,
    bkor_farbe varchar(20) NULL,
    bkor_gg varchar(10) NULL,
    bkor_warengrp varchar(6) NULL,
    bkor_menge decimal(18,3) NULL,
    bkor_ek_netto decimal(18,2) NULL,
    bkor_ek_brutto decimal(18,2) NULL,
    bkor_vk_soll_netto decimal(18,2) NULL,
    bkor_vk_soll_brutto decimal(18,2) NULL,
    bkor_vk_soll_charge_brutto decimal(18,2) NULL,
    bkor_vk_akt_brutto decimal(18,2) NULL,
    bkor_vk_ist_netto decimal(18,2) NULL,
    bkor_vk_ist_brutto decimal(18,2) NULL,
    bkor_vk_auswert_netto decimal(18,2) NULL,
    bkor_vk_auswert_brutto decimal(18,2) NULL,
    bkor_referenz varchar(50) NULL,
    bkor_kasse tinyint NULL,
    bkor_key_kast int NULL,
    bkor_bonnr int NULL,
    bkor_key_pers int NULL,
    PRIMARY KEY (bkor_mandant, bkor_nummer))
GO
CREATE TABLE dbo.aaus (
    aaus_mandant tinyint NOT NULL,
    aaus_key_agru int NOT NULL,
    aaus_key_aaus int NOT NULL,
    aaus_lianr varchar(50) NULL,
    aaus_farbe varchar(20) NULL,
    aaus_eigenschaft1 varchar(50) NULL,
    aaus_nos_aktiv bit NULL,
    aaus_matr int NULL,
    aaus_editdat datetime NULL,
    PRIMARY KEY (aaus_mandant, aaus_key_agru, aaus_key_aaus))
GO
CREATE TABLE dbo.aean (
    aean_mandant tinyint NOT NULL,
    aean_key_agru int NOT NULL,
    aean_key_aaus int NOT NULL,
    aean_pos_ref tinyint NOT NULL,
    aean_key_lief int NULL,
    aean_ean13 varchar(13) NULL,
    aean_originalgroesse varchar(20) NULL)
GO
CREATE TABLE dbo.grps (
    grps_mandant tinyint NOT NULL,
    grps_gg varchar(10) NOT NULL,
    grps_pos_ref tinyint NOT NULL,
    grps_groesse varchar(20) NULL,
    grps_druck varchar(20) NULL,
    grps_originalgroesse varchar(20) NULL,
    PRIMARY KEY (grps_mandant, grps_gg, grps_pos_ref))
GO
CREATE TABLE dbo.attr (
    attr_mandant tinyint NOT NULL,
    attr_key_agru int NOT NULL,
    attr_key_aaus int NOT NULL,
    attr_farb_id varchar(20) NULL,
    attr_farb_bez varchar(50) NULL,
    attr_bild_id decimal(18,0) NULL,
    attr_vedes_lieferantenanr varchar(50) NULL,
    attr_editdat datetime NULL)
GO
CREATE TABLE dbo.abes (
    abes_mandant tinyint NOT NULL,
    abes_key_agru int NOT NULL,
    abes_key_aaus int NOT NULL,
    abes_pos_ref tinyint NOT NULL,
    abes_key_fili int NOT NULL,
    abes_m_bestand decimal(18,3) NULL,
    abes_m_leihgabe decimal(18,3) NULL,
    abes_m_transfer decimal(18,3) NULL,
    abes_editdat_bestand datetime NULL)
GO
CREATE TABLE dbo.agru (
    agru_mandant tinyint NOT NULL,
    agru_key_agru int NOT NULL,
    agru_matchcode int NULL,
    agru_anr varchar(20) NULL,
    agru_bez varchar(50) NULL,
    agru_libez varchar(50) NULL,
    agru_warengrp varchar(6) NULL,
    agru_fedas varchar(6) NULL,
    agru_gg varchar(10) NULL,
    agru_trademark int NULL,
    agru_key_lief int NULL,
    agru_key_saison int NULL,
    agru_key_mwkz int NULL,
    agru_key_gebe int NULL,
    agru_fkat int NULL,
    agru_ferl int NULL,
    agru_fhpt int NULL,
    agru_funt int NULL,
    agru_editdat datetime NULL,
    agru_deldat datetime NULL,
    PRIMARY KEY (agru_mandant, agru_key_agru))
GO
CREATE TABLE dbo.lief (
    lief_mandant tinyint NOT NULL,
    lief_key_lief int NOT NULL,
    lief_lief decimal(6,0) NOT NULL,
    lief_kurz varchar(20) NULL,
    lief_ilnummer varchar(20) NULL,
    lief_deldat datetime NULL,
    PRIMARY KEY (lief_mandant, lief_key_lief))
GO
CREATE TABLE dbo.furn (
    furn_mandant tinyint NOT NULL,
    furn_furnitur int NOT NULL,
    furn_bez varchar(50) NULL,
    furn_key_mwkz int NULL,
    PRIMARY KEY (furn_mandant, furn_furnitur))
GO
CREATE TABLE dbo.farb (
    farb_mandant tinyint NOT NULL,
    farb_farbe varchar(20) NOT NULL,
    farb_bez varchar(50) NULL)
GO
CREATE TABLE dbo.trmk (
    trmk_mandant tinyint NOT NULL,
    trmk_trademark int NOT NULL,
    trmk_bez varchar(50) NULL)
GO
CREATE TABLE dbo.sais (
    sais_mandant tinyint NOT NULL,
    sais_key_saison int NOT NULL,
    sais_bez varchar(50) NULL,
    sais_jzkz tinyint NULL,
    sais_von datetime NULL)
GO
CREATE TABLE dbo.mwst (
    mwst_mandant tinyint NOT NULL,
    mwst_key_mwkz int NOT NULL,
    mwst_land varchar(3) NOT NULL,
    mwst_ab datetime NOT NULL,
    mwst_proz decimal(5,2) NULL)
GO
CREATE TABLE dbo.wgru (
    wgru_mandant tinyint NOT NULL,
    wgru_warengrp varchar(6) NOT NULL,
    wgru_bez varchar(50) NULL)
GO
CREATE TABLE dbo.ftext (
    ftext_mandant tinyint NOT NULL,
    ftext_fkat int NULL,
    ftext_ferl int NULL,
    ftext_fhpt int NULL,
    ftext_funt int NULL,
    ftext_bez varchar(50) NULL)
GO
CREATE TABLE dbo.gebe (
    gebe_mandant tinyint NOT NULL,
    gebe_key_gebe int NOT NULL,
    gebe_fedas bit NULL)
GO
CREATE TABLE dbo.arvk (
    arvk_mandant tinyint NOT NULL,
    arvk_key_agru int NOT NULL,
    arvk_key_aaus int NOT NULL,
    arvk_pos_ref tinyint NOT NULL,
    arvk_key_fili int NOT NULL,
    arvk_ab datetime NOT NULL,
    arvk_vk_soll decimal(18,2) NULL,
    arvk_vk_akt decimal(18,2) NULL,
    arvk_vk_redu decimal(18,2) NULL,
    arvk_mond decimal(18,2) NULL)
GO
CREATE TABLE dbo.kass (
    kass_mandant tinyint NOT NULL,
    kass_key_fili int NOT NULL,
    kass_kasse tinyint NOT NULL,
    kass_bez varchar(30) NULL,
    kass_aktiv bit NOT NULL,
    kass_schnittstelle bit NOT NULL,
    PRIMARY KEY (kass_mandant, kass_key_fili, kass_kasse))
GO
CREATE TABLE dbo.kabk (
    kabk_mandant tinyint NOT NULL,
    kabk_key_fili int NOT NULL,
    kabk_kasse tinyint NOT NULL,
    kabk_key_kast int NOT NULL,
    kabk_bonnr int NOT NULL,
    kabk_schulungsmodus bit NOT NULL,
    PRIMARY KEY (kabk_mandant, kabk_key_fili, kabk_kasse, kabk_key_kast, kabk_bonnr))
GO
CREATE TABLE dbo.kabp (
    kabp_mandant tinyint NOT NULL,
    kabp_key_fili int NOT NULL,
    kabp_kasse tinyint NOT NULL,
    kabp_key_kast int NOT NULL,
    kabp_bonnr int NOT NULL,
    kabp_posart int NOT NULL,
    kabp_mwstkz int NOT NULL,
    kabp_betrag decimal(18,2) NOT NULL,
    kabp_editdat datetime NOT NULL)
GO
CREATE TABLE dbo.kabz (
    kabz_mandant tinyint NOT NULL,
    kabz_key_fili int NOT NULL,
    kabz_kasse tinyint NOT NULL,
    kabz_key_kast int NOT NULL,
    kabz_bonnr int NOT NULL,
    kabz_editdat datetime NOT NULL)
GO
CREATE TABLE dbo.adre (
    adre_mandant tinyint NOT NULL,
    adre_key_adre int NOT NULL,
    adre_typ tinyint NOT NULL,
    adre_ansart tinyint NOT NULL,
    adre_anre int NULL,
    adre_name1 varchar(50) NULL,
    adre_name2 varchar(50) NULL,
    adre_initials varchar(10) NULL,
    adre_land varchar(3) NULL,
    adre_ort varchar(50) NULL,
    adre_plz varchar(10) NULL,
    adre_strasse varchar(50) NULL,
    adre_hausnummer varchar(10) NULL,
    adre_telefon varchar(30) NULL,
    adre_email varchar(100) NULL,
    adre_memo varchar(500) NULL,
    adre_editdat datetime NULL)
GO
CREATE TABLE dbo.anre (
    anre_mandant tinyint NOT NULL,
    anre_anre int NOT NULL,
    anre_kurz varchar(20) NULL)
GO
CREATE TABLE dbo.matr (
    matr_mandant tinyint NOT NULL,
    matr_matr int NOT NULL,
    matr_bez varchar(50) NULL)
GO
CREATE TABLE dbo.kasb (
    kasb_mandant tinyint NOT NULL,
    kasb_key_fili int NOT NULL,
    kasb_kasse tinyint NOT NULL,
    kasb_key_kast int NOT NULL,
    kasb_kasse_id varchar(20) NULL,
    kasb_fuer_tag datetime NULL,
    kasb_fili_kurz varchar(20) NULL,
    kasb_von datetime NULL,
    kasb_bis datetime NULL,
    kasb_waer varchar(3) NULL,
    kasb_anlagedatum datetime NULL,
    PRIMARY KEY (kasb_mandant, kasb_key_fili, kasb_kasse, kasb_key_kast))
GO
CREATE TABLE dbo.kast (
    kast_mandant tinyint NOT NULL,
    kast_key_fili int NOT NULL,
    kast_kasse tinyint NOT NULL,
    kast_key_kast int NOT NULL,
    kast_datum_bis datetime NULL,
    PRIMARY KEY (kast_mandant, kast_key_fili, kast_kasse, kast_key_kast))
GO
CREATE TABLE dbo.kalu (
    kalu_mandant tinyint NOT NULL,
    kalu_key_fili int NOT NULL,
    kalu_kasse tinyint NOT NULL,
    kalu_key_kast int NOT NULL,
    kalu_posart int NOT NULL,
    kalu_mwstkz int NOT NULL,
    kalu_prozent decimal(5,2) NULL,
    kalu_bezeichnung varchar(30) NULL,
    kalu_betrag decimal(18,2) NULL)
GO
CREATE TABLE dbo.kalv (
    kalv_mandant tinyint NOT NULL,
    kalv_key_fili int NOT NULL,
    kalv_kasse tinyint NOT NULL,
    kalv_key_kast int NOT NULL,
    kalv_posart tinyint NOT NULL,
    kalv_bezeichnung varchar(30) NULL,
    kalv_betrag decimal(18,2) NULL)
GO
CREATE TABLE dbo.zaar (
    zaar_mandant tinyint NOT NULL,
    zaar_zahlungsart tinyint NOT NULL,
    zaar_bez varchar(50) NULL)
GO
CREATE PROCEDURE dbo.SWR_FibuCsvExport @Mandant tinyint, @KeyFili int, @Kasse tinyint, @ListeKeyKast varchar(4000) AS
SELECT kalu_betrag AS UmsatzBrutto, fiko_konto AS Konto, fifk_konto AS Gegenkonto, kasb_fuer_tag AS Datum1, kasb_fuer_tag AS Datum2,
       kasb_anlagedatum AS Anlage, fifk_kostenstelle AS Kostenstelle, CONVERT(INT, fili_fili) AS Filiale, kasb_kasse AS Kasse,
       kalu_bezeichnung AS Buchungstext, CONVERT(VARCHAR(10), kalu_prozent) AS MwstSatz,
       ROUND(kalu_betrag * kalu_prozent / (100 + kalu_prozent), 2) AS Mwst, kasb_waer AS Waehrung, kasb_mandant AS Mandant
  FROM dbo.kasb
  JOIN dbo.kalu ON kalu_mandant = kasb_mandant AND kalu_key_fili = kasb_key_fili AND kalu_kasse = kasb_kasse AND kalu_key_kast = kasb_key_kast
  JOIN dbo.fili ON fili_mandant = kasb_mandant AND fili_key_fili = kasb_key_fili
  LEFT JOIN dbo.fifk ON fifk_mandant = kasb_mandant AND fifk_key_fili = kasb_key_fili AND fifk_kasse = kasb_kasse
  LEFT JOIN dbo.fiko ON fiko_mandant = kalu_mandant AND fiko_posart = kalu_posart AND fiko_mwstkz = kalu_mwstkz AND fiko_mwst_land = fili_land
                    AND fiko_mwst_prozent = kalu_prozent AND (kalu_posart IN (6, 7) OR fiko_bezeichnung = kalu_bezeichnung)
 WHERE kasb_mandant = @Mandant AND kasb_key_fili = @KeyFili AND kasb_kasse = @Kasse AND kalu_posart <> 5
   AND ', ' + @ListeKeyKast + ', ' LIKE '%, ' + CONVERT(VARCHAR(10), kasb_key_kast) + ', %'
UNION ALL
SELECT kalv_betrag, fiko_konto, fifk_konto, kasb_fuer_tag, kasb_fuer_tag, kasb_anlagedatum, fifk_kostenstelle, CONVERT(INT, fili_fili), kasb_kasse,
       kalv_bezeichnung, NULL, NULL, kasb_waer, kasb_mandant
  FROM dbo.kasb
  JOIN dbo.kalv ON kalv_mandant = kasb_mandant AND kalv_key_fili = kasb_key_fili AND kalv_kasse = kasb_kasse AND kalv_key_kast = kasb_key_kast
  JOIN dbo.fili ON fili_mandant = kasb_mandant AND fili_key_fili = kasb_key_fili
  LEFT JOIN dbo.fifk ON fifk_mandant = kasb_mandant AND fifk_key_fili = kasb_key_fili AND fifk_kasse = kasb_kasse
  LEFT JOIN dbo.fiko ON fiko_mandant = kalv_mandant AND fiko_posart = kalv_posart AND fiko_mwstkz = CASE kalv_posart WHEN 4 THEN 5 WHEN 60 THEN 7 END
                    AND fiko_mwst_land = fili_land AND fiko_bezeichnung = CASE kalv_posart WHEN 60 THEN LEFT(kalv_bezeichnung, 2) ELSE kalv_bezeichnung END
 WHERE kasb_mandant = @Mandant AND kasb_key_fili = @KeyFili AND kasb_kasse = @Kasse AND kalv_posart IN (4, 60)
   AND ', ' + @ListeKeyKast + ', ' LIKE '%, ' + CONVERT(VARCHAR(10), kasb_key_kast) + ', %'
GO

/*
 * Reads finance accounts and till cost centres from several tables as FibuKonto rows, and writes
 * edited rows back by splitting them into Fifk records (cost centres) and Fiko records (accounts).
 * Each read runs one of the SQL texts set in _DefiniereGenerierteSqlStatements through
 * _HoleAlleFuerFilter, and ErzeugeDatenObjektAus turns each result row into a FibuKonto. On
 * saving, the IstKostenstelle flag picks the target: cost centres go to the injected IFifkMapper
 * and all other rows to the IFikoMapper. Each child mapper's error messages are then copied into
 * this mapper's AktuelleFehlermeldungen. All SQL texts return the same column list, so one reader
 * method serves every query.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ElvoNex.Datenzugriff;
using ElvoNex.Implementationen.Exporte.Interfaces;
using GlobaleDefinitionen;
using GlobaleDefinitionen.Extensions;
using Implementationen;

namespace ElvoNex.Implementationen.Exporte.Mapper
{
  public class FibuKontoMapper : DatenMapper<FibuKonto>, IFibuKontoMapper
  {
    /// <summary>
    /// Receives the Fifk records built from rows with IstKostenstelle set, while the next field
    /// receives the Fiko records built from all other rows.
    /// </summary>
    private readonly IFifkMapper _KostenstelleMapper;
    private readonly IFikoMapper _KontoMapper;
    private string _SqlSelectKostenstellen;
    private string _SqlSelectKontenAusKalu;
    private string _SqlSelectKontenAusKalv;
    private string _SqlSelectKontenAusFreienZahlungsarten;

    /// <summary>
    /// Wires the concrete FifkMapper and FikoMapper; the second constructor lets callers pass other
    /// implementations of the two interfaces.
    /// </summary>
    public FibuKontoMapper() : this(new FifkMapper(), new FikoMapper())
    {
    }

    public FibuKontoMapper(IFifkMapper kostenstelleMapper, IFikoMapper kontoMapper)
    {
      _KostenstelleMapper = kostenstelleMapper;
      _KontoMapper = kontoMapper;
    }

    protected override void _DefiniereGenerierteSqlStatements()
    {
      // A three-part UNION: cost centres configured in fifk per branch and till, fiko accounts
      // without a key, and fiko accounts for free payment types 9 to 12 named from zaar.
      // Cost-centre rows carry posart 0, so the ORDER BY puts them first, followed by accounts
      // sorted by posart. Their booking text joins the trimmed branch short name and till name,
      // e.g. ' F1 ' and 'Kasse 2' give 'F1/Kasse 2'. UNION also drops rows that come out identical
      // across the parts.
      _SqlSelectAlle =
        @"
SELECT fili_fili AS filiale_nr, fili_kurz AS filiale, kass_kasse AS kasse_nr, kass_bez AS kasse, 
       'Kasse' AS art, 5 AS mwst_typ, fili_land AS mwst_land, 0.00 AS mwst_prozent,
       RTRIM(LTRIM(fili_kurz)) + '/' + RTRIM(LTRIM(kass_bez)) AS buchungstext,
       fifk_konto AS konto, fifk_kostenstelle AS kostenstelle, 1 AS ist_kostenstelle,
	   fifk_key_fili AS key_fili, 0 AS posart, NULL AS joinSchluessel
  FROM dbo.fifk WITH (NOLOCK)
  JOIN dbo.fili WITH (NOLOCK) ON fili_mandant = fifk_mandant AND fili_key_fili = fifk_key_fili
  JOIN dbo.kass WITH (NOLOCK) ON kass_mandant = fifk_mandant AND kass_key_fili = fifk_key_fili AND kass_kasse = fifk_kasse
 WHERE fifk_mandant = @Mandant
UNION
SELECT null AS filiale_nr, '' AS filiale, null AS kasse_nr, '' AS kasse, 
       CASE fiko_posart WHEN 4 THEN 'Kreditkarte'
	                    WHEN 60 THEN 'Belegzahlung' 
	                    WHEN 200 THEN 'Freie Zahlungsart' 
                        WHEN 55 THEN 'Ausgabekonto'
						ELSE 'Buchung'
	   END AS art,
	   fiko_mwstkz AS mwst_typ, fiko_mwst_land AS mwst_land, fiko_mwst_prozent AS mwst_prozent,
       fiko_bezeichnung AS buchungstext,
       fiko_konto AS konto, null AS kostenstelle, 0 AS ist_kostenstelle,
	   null AS key_fili, fiko_posart AS posart, fiko_schluessel AS joinSchluessel
  FROM dbo.fiko WITH (NOLOCK)
 WHERE fiko_mandant = @Mandant
   AND fiko_schluessel IS NULL
UNION
SELECT null AS filiale_nr, '' AS filiale, null AS kasse_nr, '' AS kasse, 
       'Freie Zahlungsart' AS art, fiko_mwstkz AS mwst_typ, fiko_mwst_land AS mwst_land, fiko_mwst_prozent AS mwst_prozent,
	   CASE fiko_posart WHEN 200 THEN LEFT(zaar_bez, 25)
	                    ELSE fiko_bezeichnung
	   END AS buchungstext,
       fiko_konto AS konto, null AS kostenstelle, 0 AS ist_kostenstelle,
	   null AS key_fili, fiko_posart AS posart, fiko_schluessel AS joinSchluessel
  FROM dbo.fiko WITH (NOLOCK)
  JOIN dbo.zaar WITH (NOLOCK) ON zaar_mandant = fiko_mandant AND zaar_zahlungsart = fiko_schluessel
 WHERE fiko_mandant = @Mandant
   AND fiko_posart = 200
   AND fiko_schluessel IS NOT NULL
   AND fiko_schluessel IN (9, 10, 11, 12)
ORDER BY posart, filiale_nr, kasse_nr";

      // Starts from kass and only LEFT JOINs fifk, so every till of the client appears, and tills
      // without a configured cost centre come back with konto and kostenstelle NULL. key_fili is
      // taken from kass so that it is filled even then.
      _SqlSelectKostenstellen =
        @"
SELECT fili_fili AS filiale_nr, fili_kurz AS filiale, kass_kasse AS kasse_nr, kass_bez AS kasse, 
       'Kasse' AS art, 5 AS mwst_typ, fili_land AS mwst_land, 0.00 AS mwst_prozent,
       RTRIM(LTRIM(fili_kurz)) + '/' + RTRIM(LTRIM(kass_bez)) AS buchungstext,
       fifk_konto AS konto, fifk_kostenstelle AS kostenstelle, 1 AS ist_kostenstelle,
	   kass_key_fili AS key_fili, 0 AS posart, NULL AS joinSchluessel
  FROM dbo.kass WITH (NOLOCK)
  JOIN dbo.fili WITH (NOLOCK) ON fili_mandant = kass_mandant AND fili_key_fili = kass_key_fili
  LEFT JOIN dbo.fifk WITH (NOLOCK) ON fifk_mandant = kass_mandant AND fifk_key_fili = kass_key_fili AND fifk_kasse = kass_kasse
 WHERE kass_mandant = @Mandant";

      // Returns one DISTINCT row per posting type, VAT code, branch country, rate and text found
      // in kalu, except posart 5, together with the matching fiko account, or konto NULL if there
      // is none. For posart 6 and 7 the text is fixed and the fiko match ignores fiko_bezeichnung,
      // so all kalu texts of those two types collapse into one row per VAT combination.
      _SqlSelectKontenAusKalu =
        @"
SELECT DISTINCT null AS filiale_nr, '' AS filiale, null AS kasse_nr, '' AS kasse, 
       CASE kalu_posart WHEN 4 THEN 'Kreditkarte'
	                    WHEN 60 THEN 'Belegzahlung' 
                        WHEN 55 THEN 'Ausgabekonto'
	                    WHEN 200 THEN 'Freie Zahlungsart' 
						ELSE 'Buchung'
	   END AS art,
       kalu_mwstkz AS mwst_typ, fili_land AS mwst_land, kalu_prozent AS mwst_prozent, 
       CASE WHEN kalu_posart = 6 THEN 'Gutschein verk.' 
			WHEN kalu_posart = 7 THEN 'Gutschein eing.'
		    ELSE kalu_bezeichnung 
       END AS buchungstext, 
       fiko_konto AS konto, null AS kostenstelle, 0 AS ist_kostenstelle,
	   null AS key_fili, kalu_posart AS posart, NULL AS joinSchluessel
  FROM dbo.kalu WITH (NOLOCK)
  JOIN dbo.fili WITH (NOLOCK) ON fili_mandant = kalu_mandant AND fili_key_fili = kalu_key_fili
  LEFT JOIN dbo.fiko WITH (NOLOCK) ON fiko_mandant = kalu_mandant 
                                  AND fiko_posart = kalu_posart 
								  AND fiko_mwstkz = kalu_mwstkz
                                  AND fiko_mwst_land = fili_land
                                  AND fiko_mwst_prozent = kalu_prozent
                                  AND (kalu_posart IN (6, 7) OR fiko_bezeichnung = kalu_bezeichnung)
 WHERE kalu_mandant = @Mandant
   AND kalu_posart <> 5";

      // Only posart 4 and 60 are read. The VAT code (5 for posart 4, 7 for posart 60) and the text
      // (the first two characters of kalv_bezeichnung for posart 60) come from the same CASE
      // expressions in the SELECT and in the fiko join, so the looked-up account is keyed on the
      // values the row shows. posart is converted to INT, the type ErzeugeDatenObjektAus reads it
      // as.
      _SqlSelectKontenAusKalv =
        @"
SELECT DISTINCT null AS filiale_nr, '' AS filiale, null AS kasse_nr, '' AS kasse, 
	   CASE kalv_posart WHEN 4 THEN 'Kreditkarte'
	                    WHEN 60 THEN 'Belegzahlung' 
	   END AS art,
       CASE kalv_posart WHEN 4 THEN 5
	                    WHEN 60 THEN 7 
	   END AS mwst_typ,
       fili_land AS mwst_land, 0.00 AS mwst_prozent,
       CASE kalv_posart WHEN 60 THEN LEFT(kalv_bezeichnung, 2) 
						ELSE kalv_bezeichnung
       END AS buchungstext,
       fiko_konto AS konto, null AS kostenstelle, 0 AS ist_kostenstelle,
	   null AS key_fili, CONVERT(INT, kalv_posart) AS posart, NULL AS joinSchluessel
  FROM dbo.kalv WITH (NOLOCK)
  JOIN dbo.fili WITH (NOLOCK) ON fili_mandant = kalv_mandant AND fili_key_fili = kalv_key_fili
  LEFT JOIN dbo.fiko WITH (NOLOCK) ON fiko_mandant = kalv_mandant 
                                  AND fiko_posart = kalv_posart 
                                  AND fiko_mwstkz = CASE kalv_posart WHEN 4 THEN 5 WHEN 60 THEN 7 END
                                  AND fiko_mwst_land = fili_land
                                  AND fiko_bezeichnung = CASE kalv_posart WHEN 60 THEN LEFT(kalv_bezeichnung, 2) ELSE kalv_bezeichnung END
 WHERE kalv_mandant = @Mandant
   AND kalv_posart IN (4, 60)";

      // Lists free payment types 9 to 12 per country of the branches that have kasb rows. The
      // first half returns the types that have no fiko record (posart 200, VAT code 0, that
      // country, that key), with konto NULL. The second half returns the types that have one, with
      // its account number, so each country and payment type appears once. Because the first half
      // only LEFT JOINs zaar, a client with no zaar rows for 9 to 12 gets one row per country with
      // NULL text and key. The <<PlatzhalterWhere>> marker sits in both halves, so whatever
      // replaces it must be valid in each.
      _SqlSelectKontenAusFreienZahlungsarten =
        @"
SELECT DISTINCT null AS filiale_nr, '' AS filiale, null AS kasse_nr, '' AS kasse, 
       'Freie Zahlungsart' AS art, 0 AS mwst_typ, fili_land AS mwst_land, 0.00 AS mwst_prozent,
       LEFT(zaar_bez, 25) AS buchungstext,
       null AS konto, null AS kostenstelle, 0 AS ist_kostenstelle,
	   null AS key_fili, 200 AS posart, CONVERT(INT, zaar_zahlungsart) AS joinSchluessel
  FROM dbo.kasb WITH (NOLOCK)
  JOIN dbo.fili WITH (NOLOCK) ON fili_mandant = kasb_mandant AND fili_key_fili = kasb_key_fili
  LEFT JOIN dbo.zaar WITH (NOLOCK) ON zaar_mandant = kasb_mandant AND zaar_zahlungsart IN (9, 10, 11, 12)
 WHERE kasb_mandant = @Mandant
   AND NOT EXISTS(SELECT fiko_mandant FROM dbo.fiko WITH (NOLOCK)
				   WHERE fiko_mandant = kasb_mandant 
                     AND fiko_posart = 200 
                     AND fiko_mwstkz = 0 
                     AND fiko_mwst_land = fili_land
                     AND fiko_schluessel = zaar_zahlungsart)
  <<PlatzhalterWhere>>
UNION
SELECT DISTINCT null AS filiale_nr, '' AS filiale, null AS kasse_nr, '' AS kasse, 
       'Freie Zahlungsart' AS art, 0 AS mwst_typ, fili_land AS mwst_land, 0.00 AS mwst_prozent,
       LEFT(zaar_bez, 25) AS buchungstext,
       fiko_konto AS konto, null AS kostenstelle, 0 AS ist_kostenstelle,
	   null AS key_fili, 200 AS posart, CONVERT(INT, zaar_zahlungsart) AS joinSchluessel
  FROM dbo.kasb WITH (NOLOCK)
  JOIN dbo.fili WITH (NOLOCK) ON fili_mandant = kasb_mandant AND fili_key_fili = kasb_key_fili
  JOIN dbo.zaar WITH (NOLOCK) ON zaar_mandant = kasb_mandant AND zaar_zahlungsart IN (9, 10, 11, 12)
  JOIN dbo.fiko WITH (NOLOCK) ON fiko_mandant = kasb_mandant 
                             AND fiko_posart = 200 
                             AND fiko_mwstkz = 0 
                             AND fiko_mwst_land = fili_land
                             AND zaar_zahlungsart = fiko_schluessel
 WHERE kasb_mandant = @Mandant
   AND fiko_schluessel IS NOT NULL
   AND fiko_schluessel IN (9, 10, 11, 12)
  <<PlatzhalterWhere>>
";
    }

    /// <summary>
    /// Each of the four Ermittle methods runs its own SQL text through the same base filter routine
    /// and the same row reader.
    /// </summary>
    public IList<FibuKonto> ErmittleKostenstellenFuerTagesberichte(
      ServerParameter serverParameter, IList<Filterkriterium> filter) =>
      _HoleAlleFuerFilter(serverParameter, filter, _SqlSelectKostenstellen);

    public IList<FibuKonto> ErmittleKontenAusUmsatzsteuerTagesberichte(
      ServerParameter serverParameter,
      IList<Filterkriterium> filter) =>
      _HoleAlleFuerFilter(serverParameter, filter, _SqlSelectKontenAusKalu);

    public IList<FibuKonto> ErmittleKontenAusUmsatzTagesberichte(
      ServerParameter serverParameter,
      IList<Filterkriterium> filter) =>
      _HoleAlleFuerFilter(serverParameter, filter, _SqlSelectKontenAusKalv);

    public IList<FibuKonto> ErmittleKontenAusFreienZahlungsarten(
      ServerParameter serverParameter, IList<Filterkriterium> filter) =>
      _HoleAlleFuerFilter(serverParameter, filter, _SqlSelectKontenAusFreienZahlungsarten);

    /// <summary>
    /// Routes a single row by IstKostenstelle; the early return keeps a cost centre from also being
    /// written as a fiko account.
    /// </summary>
    public override void Speichere(ServerParameter serverParameter, FibuKonto fibuKonto)
    {
      _Initialisiere();
      if (fibuKonto.IstKostenstelle)
      {
        _SpeichereKostenstelle(serverParameter, fibuKonto);
        return;
      }
      _SpeichereKonto(serverParameter, fibuKonto);
    }

    /// <summary>
    /// Writes all cost centres first, then all accounts, each with one list call on its child
    /// mapper. Either step is skipped when its share of the list is empty.
    /// </summary>
    public override void SpeichereListe(
      ServerParameter serverParameter, IList<FibuKonto> fibuKonten)
    {
      _Initialisiere();
      _SpeichereKostenstellen(serverParameter, fibuKonten);
      _SpeichereKonten(serverParameter, fibuKonten);
    }

    private void _SpeichereKostenstellen(
      ServerParameter serverParameter, IEnumerable<FibuKonto> fibuKonten)
    {
      var kostenstellen = _ErstelleKostenstellen(serverParameter, fibuKonten);
      if (!kostenstellen.HatElemente()) return;
      _KostenstelleMapper.SpeichereListe(serverParameter, kostenstellen);
      // The child mapper's messages are appended after it saves, so callers find every error on
      // this mapper alone.
      AktuelleFehlermeldungen.AddRange(_KostenstelleMapper.AktuelleFehlermeldungen);
    }

    private void _SpeichereKonten(
      ServerParameter serverParameter, IEnumerable<FibuKonto> fibuKonten)
    {
      var konten = _ErstelleKonten(serverParameter, fibuKonten);
      if (!konten.HatElemente()) return;
      _KontoMapper.SpeichereListe(serverParameter, konten);
      AktuelleFehlermeldungen.AddRange(_KontoMapper.AktuelleFehlermeldungen);
    }

    private void _SpeichereKostenstelle(ServerParameter serverParameter, FibuKonto fibuKonto)
    {
      var kostenstelle = _ErstelleKostenstelle(serverParameter, fibuKonto);
      _KostenstelleMapper.Speichere(serverParameter, kostenstelle);
      AktuelleFehlermeldungen.AddRange(_KostenstelleMapper.AktuelleFehlermeldungen);
    }

    private void _SpeichereKonto(ServerParameter serverParameter, FibuKonto fibuKonto)
    {
      var konto = _ErstelleKonto(serverParameter, fibuKonto);
      _KontoMapper.Speichere(serverParameter, konto);
      AktuelleFehlermeldungen.AddRange(_KontoMapper.AktuelleFehlermeldungen);
    }

    private IList<Fifk> _ErstelleKostenstellen(
      ServerParameter serverParameter, IEnumerable<FibuKonto> fibuKonten) =>
      fibuKonten.Where(x => x.IstKostenstelle)
                .Select(fk => _ErstelleKostenstelle(serverParameter, fk))
                .ToList();

    /// <summary>
    /// A missing KeyFili or KasseNr becomes 0. The editor and both dates come from the server
    /// parameters and a single clock reading, so the edit and creation dates are equal.
    /// </summary>
    private Fifk _ErstelleKostenstelle(ServerParameter serverParameter, FibuKonto fibuKonto)
    {
      var jetzt = DatumsBereitsteller.Jetzt();
      return new Fifk
      {
        Mandant = serverParameter.Mandant,
        fifk_mandant = serverParameter.Mandant,
        fifk_key_fili = fibuKonto.KeyFili ?? 0,
        fifk_kasse = fibuKonto.KasseNr ?? 0,
        fifk_konto = fibuKonto.Konto,
        fifk_kostenstelle = fibuKonto.Kostenstelle,
        fifk_editor = serverParameter.Editor,
        fifk_editdat = jetzt,
        fifk_anlagedatum = jetzt,
        Status = fibuKonto.Status,
      };
    }

    /// <summary>
    /// Rows whose IstKostenstelle is false become Fiko records. Distinct drops duplicates as judged
    /// by Fiko's own equality before the list goes to the account mapper.
    /// </summary>
    private IList<Fiko> _ErstelleKonten(
      ServerParameter serverParameter, IEnumerable<FibuKonto> fibuKonten) =>
      fibuKonten.Where(x => !x.IstKostenstelle)
                .Select(fk => _ErstelleKonto(serverParameter, fk))
                .Distinct()
                .ToList();

    /// <summary>
    /// A null posart or VAT code becomes 0 and a null rate becomes 0.00; only the edit date is set
    /// here. JoinSchluessel goes into fiko_schluessel, the key the free-payment queries match on.
    /// </summary>
    private Fiko _ErstelleKonto(ServerParameter serverParameter, FibuKonto fibuKonto)
    {
      var jetzt = DatumsBereitsteller.Jetzt();
      return new Fiko
      {
        Mandant = serverParameter.Mandant,
        fiko_mandant = serverParameter.Mandant,
        fiko_posart = fibuKonto.PosArt ?? 0,
        fiko_mwstkz = fibuKonto.MwstTyp ?? 0,
        fiko_mwst_land = fibuKonto.MwstLand,
        fiko_mwst_prozent = fibuKonto.MwstProzent ?? 0.00M,
        fiko_bezeichnung = _ErmittleKontobezeichnung(fibuKonto),
        fiko_schluessel = fibuKonto.JoinSchluessel,
        fiko_konto = fibuKonto.Konto,
        fiko_editor = serverParameter.Editor,
        fiko_editdat = jetzt,
        Status = fibuKonto.Status,
      };
    }

    /// <summary>
    /// For posart 200 the stored name is built from the key instead of the displayed zaar text:
    /// JoinSchluessel 10 gives 'Freie Zahlungsart-10', and a null key gives 'Freie Zahlungsart-'.
    /// Every other posart keeps Buchungstext, including a null posart, which counts as 0.
    /// </summary>
    private static string _ErmittleKontobezeichnung(FibuKonto fibuKonto)
    {
      if (!(fibuKonto.PosArt ?? 0).Equals(200))
      {
        return fibuKonto.Buchungstext;
      }
      return "Freie Zahlungsart" + "-" + fibuKonto.JoinSchluessel;
    }

    /// <summary>
    /// Reads each column by its alias, so every SQL text above must supply all fifteen aliases.
    /// Mandant comes from the server parameters, not from the row.
    /// </summary>
    public override FibuKonto ErzeugeDatenObjektAus(IDataRecord datensatz)
    {
      FibuKonto fibuKonto = null;

      try
      {
        fibuKonto = new FibuKonto
        {
          Mandant = _ServerParameter.Mandant,
          FilialeNr = _ErmittleWert<decimal>(datensatz, "filiale_nr"),
          Filiale = _ErmittleWert<string>(datensatz, "filiale"),
          KasseNr = _ErmittleWert<byte>(datensatz, "kasse_nr"),
          Kasse = _ErmittleWert<string>(datensatz, "kasse"),
          Art = _ErmittleWert<string>(datensatz, "art"),
          MwstTyp = _ErmittleWert<int>(datensatz, "mwst_typ"),
          MwstLand = _ErmittleWert<string>(datensatz, "mwst_land"),
          MwstProzent = _ErmittleWert<decimal?>(datensatz, "mwst_prozent"),
          Buchungstext = _ErmittleWert<string>(datensatz, "buchungstext"),
          JoinSchluessel = _ErmittleWert<int?>(datensatz, "joinSchluessel"),
          Konto = _ErmittleWert<string>(datensatz, "konto"),
          Kostenstelle = _ErmittleWert<string>(datensatz, "kostenstelle"),
          IstKostenstelle = _ErmittleWert<bool>(datensatz, "ist_kostenstelle"),
          KeyFili = _ErmittleWert<int>(datensatz, "key_fili"),
          PosArt = _ErmittleWert<int>(datensatz, "posart"),
        };
      }
      catch (Exception fehler)
      {
        // A failure while reading any column is recorded as a message, and the method returns null
        // instead of a partly filled object.
        AktuelleFehlermeldungen.Add(fehler.Message);
      }

      return fibuKonto;
    }
  }
}

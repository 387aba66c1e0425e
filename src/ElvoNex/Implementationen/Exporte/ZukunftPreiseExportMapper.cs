/*
 * Reads the ZukunftPreise rows for one client from the database, writes them to a CSV file and
 * then moves the export. ErmittelUndSchreibeDaten drives the run: it validates and stores the
 * inputs, resets the error collection and the header flag, runs the select, and finally moves the
 * file. ErzeugeDatenObjektAus prepares the file and writes the header on its first call in a run,
 * then writes each row as a CSV line. Errors from single rows and from the move are collected
 * rather than thrown and are returned together to the caller.
 */
using System;
using System.Data;
using System.Collections.Generic;

using ElvoNex.Datenzugriff;
using ElvoNex.Implementationen.Exporte.Abbildungen;

using GlobaleDefinitionen;



namespace ElvoNex.Implementationen.Exporte
{
  public interface IZukunftPreiseExportMapper
    : IDatenMapper<ZukunftPreiseExport>
  {
    FehlerObjekt ErmittelUndSchreibeDaten(ServerParameter serverParameter, string dateiname, DateTime exportDatum);
  }


  public class ZukunftPreiseExportMapper
    : DatenMapper<ZukunftPreiseExport>, IZukunftPreiseExportMapper
  {
    private readonly IZukunftPreiseExportSchreiber _ExportSchreiber;


    /// <summary>
    /// _Dateiname, _ExportDatum and _IstDateikopfGeschrieben hold per-run state; each
    /// ErmittelUndSchreibeDaten call overwrites them.
    /// </summary>
    private string _Dateiname;
    private DateTime _ExportDatum;

    /// <summary>
    /// Ensures the file is prepared and the header written only once per run; _Initialisiere resets
    /// it to false.
    /// </summary>
    bool _IstDateikopfGeschrieben;


    public ZukunftPreiseExportMapper()
      : this(new ZukunftPreiseExportSchreiber())
    {
    }

    public ZukunftPreiseExportMapper(IZukunftPreiseExportSchreiber exportSchreiber)
    {
      _ExportSchreiber = exportSchreiber;
    }

    public ZukunftPreiseExportMapper(IDbZugriff dbZugriff, IZukunftPreiseExportSchreiber exportSchreiber)
      : base(dbZugriff)
    {
      _ExportSchreiber = exportSchreiber;
    }


    /// <summary>
    /// Ident is the group key padded to six digits plus the variant key padded to two, so group 42
    /// with variant 7 gives 00004207. ORDER BY 1,2,6 sorts by EANIPOS, FilialNr and AbDatum.
    /// Because style 120 writes dates year-first, the text order of AbDatum matches time order.
    /// VKRedu is empty when the reduced price is 0.
    /// </summary>
    protected override void _DefiniereGenerierteSqlStatements()
    {
      // EAN/IPOS is '01' + six-digit group key + '01' + two-digit position, e.g. group 42,
      // position 3 gives 0100004201 03 without the space. BisDatum is the next later start date of
      // the same article, variant, position and branch, or empty if none. Only prices starting
      // within the last 35 days or later are exported, for the client of @Mandant. The
      // @ExportDatum parameter is passed but not referenced in the statement.
      _SqlSelectAlle =
          @"
SELECT DISTINCT '01' + RIGHT('000000' + LTRIM(RTRIM(CONVERT(VARCHAR(6), v.arvk_key_agru))), 6) + '01' + RIGHT('00' + LTRIM(RTRIM(CONVERT(VARCHAR(2), v.arvk_pos_ref))), 2) AS EANIPOS,
       fili_fili AS FilialNr,
       CONVERT(VARCHAR(15),v.arvk_vk_soll) AS VKSoll,
       CASE WHEN v.arvk_vk_redu = 0 THEN '' ELSE CONVERT(VARCHAR(15),v.arvk_vk_redu) END AS VKRedu,
       CONVERT(VARCHAR(15), v.arvk_mond) AS UVP,
       CONVERT(VARCHAR(20),v.arvk_ab, 120) AS AbDatum,
       ISNULL ((SELECT CONVERT(VARCHAR(20),MIN(b.arvk_ab), 120)
                   FROM dbo.arvk b 
                 WHERE v.arvk_mandant = b.arvk_mandant
                   AND v.arvk_key_agru = b.arvk_key_agru
                   AND v.arvk_key_aaus = b.arvk_key_aaus
                   AND v.arvk_pos_ref = b.arvk_pos_ref
                   AND v.arvk_key_fili = b.arvk_key_fili
                   AND v.arvk_ab < b.arvk_ab), '') AS BisDatum,
       RIGHT('000000' + CONVERT(VARCHAR(10), agru_key_agru), 6) + RIGHT('00' + CONVERT(VARCHAR(3), aaus_key_aaus), 2) AS Ident
  FROM dbo.arvk v
    LEFT OUTER JOIN dbo.fili ON fili_mandant = v.arvk_mandant 
                            AND fili_key_fili = v.arvk_key_fili
    LEFT OUTER JOIN dbo.agru ON agru_mandant = v.arvk_mandant 
                            AND agru_key_agru = v.arvk_key_agru
    LEFT OUTER JOIN dbo.aaus ON aaus_mandant = v.arvk_mandant 
                            AND aaus_key_agru = v.arvk_key_agru
                            AND aaus_key_aaus = v.arvk_key_aaus
 WHERE v.arvk_ab > CONVERT(DATE,DATEADD(DAY, -35, GETDATE()))
   AND v.arvk_mandant = @Mandant
 ORDER BY 1,2,6
";
    }

    protected override void _LiesDatenInListeAus(IDataReader reader, IList<ZukunftPreiseExport> ergebnisliste)
    {
      // This override reads the reader to its end and leaves ergebnisliste untouched.
      while (reader.Read())
      {
        ErzeugeUndAktualisiereDatenObjektAus(reader);
      }
    }

    public FehlerObjekt ErmittelUndSchreibeDaten(ServerParameter serverParameter, string dateiname, DateTime exportDatum)
    {
      // _Initialisiere must run first because it resets the header flag and the error collection
      // that row handling uses. An empty file name or a date at DateTime.MinValue throws
      // ArgumentNullException before the query runs. The move still runs after row errors, and the
      // returned FehlerObjekt carries both row and move messages.
      _Initialisiere(serverParameter, dateiname, exportDatum);

      _ErmittelUndSchreibeDaten();

      _VerschiebeExport();

      return AktuelleFehlermeldungen;
    }


    private void _BereiteFuerDenExportVorUndSchreibeDateikopf()
    {
      // Returning early stops later rows from preparing the file again and rewriting the header.
      if (_IstDateikopfGeschrieben)
      {
        return;
      }

      _ExportSchreiber.BereiteCsvExportVor(_Dateiname);
      _ExportSchreiber.SchreibeDateikopf();

      _IstDateikopfGeschrieben = true;
    }

    private void _Initialisiere(ServerParameter serverParameter, string dateiname, DateTime exportDatum)
    {
      _PruefeServerParameter(serverParameter);

      _PruefeDateiname(dateiname);

      _PruefeExportdatum(exportDatum);

      // A new FehlerObjekt for each run keeps messages from an earlier run out of this result.
      AktuelleFehlermeldungen = new FehlerObjekt();

      _IstDateikopfGeschrieben = false;
    }

    private void _PruefeDateiname(string dateiname)
    {
      if (string.IsNullOrEmpty(dateiname))
      {
        throw new ArgumentNullException("dateiname");
      }

      _Dateiname = dateiname;
    }

    private void _PruefeExportdatum(DateTime exportDatum)
    {
      // default(DateTime) equals DateTime.MinValue and nothing is smaller, so this check is in
      // effect an equality test against the unset value.
      if (exportDatum <= DateTime.MinValue)
      {
        throw new ArgumentNullException("exportDatum");
      }

      _ExportDatum = exportDatum;
    }

    private void _ErmittelUndSchreibeDaten()
    {
      var sqlParameter = new IDataParameter[]
                           {
                             Abfragen.ErzeugeParameter("@Mandant", _ServerParameter.Mandant),
                             Abfragen.ErzeugeParameter("@ExportDatum", _ExportDatum)
                           };

      _FuehreSqlStatementAus(_ServerParameter, sqlParameter, _SqlSelectAlle);
    }

    private void _VerschiebeExport()
    {
      try
      {
        // A failed move is recorded as a message rather than thrown, so the caller learns of it
        // only through the returned FehlerObjekt.
        _ExportSchreiber.VerschiebeCsvExport();
      }
      catch (Exception ex)
      {
        AktuelleFehlermeldungen.Add(ex.Message);
      }
    }


    public override ZukunftPreiseExport ErzeugeDatenObjektAus(IDataRecord datensatz)
    {
      // The header step runs before the try block, so a failure while preparing the file or
      // writing the header propagates instead of being collected.
      _BereiteFuerDenExportVorUndSchreibeDateikopf();

      ZukunftPreiseExport zukunftPreiseExport = null;

      try
      {
        // FilialNr is read as decimal and cast to int, which drops any fraction. The other columns
        // are read as the strings the select already formatted.
        zukunftPreiseExport = new ZukunftPreiseExport
                                                       {
                                                         Mandant = _ServerParameter.Mandant,
                                                         EanIpos = _ErmittleWert<string>(datensatz, "EANIPOS"),
                                                         FilialNr = (int) _ErmittleWert<decimal>(datensatz, "FilialNr"),
                                                         VkSoll = _ErmittleWert<string>(datensatz, "VKSoll"),
                                                         VkRedu = _ErmittleWert<string>(datensatz, "VKRedu"),
                                                         Uvp = _ErmittleWert<string>(datensatz, "UVP"),
                                                         AbDatum = _ErmittleWert<string>(datensatz, "AbDatum"),
                                                         BisDatum = _ErmittleWert<string>(datensatz, "BisDatum"),
                                                         Identnummer = _ErmittleWert<string>(datensatz, "Ident")
                                                       };

        _ExportSchreiber.SchreibeCsvZeile(zukunftPreiseExport);
      }
      catch (Exception ex)
      {
        // If building or writing a row fails, its message is collected and null is returned for
        // that row.
        AktuelleFehlermeldungen.Add(ex.Message);
      }

      return zukunftPreiseExport;
    }
  }
}

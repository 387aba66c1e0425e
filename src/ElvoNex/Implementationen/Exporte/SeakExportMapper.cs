/*
 * Exports grouped sales rows of one mandant from a given booking date into a CSV file by streaming
 * each database row straight to the writer rather than collecting results.
 * ErmittelUndSchreibeDaten is the entry point: it validates inputs, resets the error collection
 * and header flag, runs the query, then asks the writer to move the finished export.
 * ErzeugeDatenObjektAus prepares the file and writes the header just before building its first
 * record, so a run without rows writes no header. Invalid arguments throw, while per-row failures
 * and a failed move are only collected in AktuelleFehlermeldungen. Save, delete and key checks are
 * unsupported.
 */
using System;
using System.Collections.Generic;
using System.Data;
using GlobaleDefinitionen;
using ElvoNex.Datenzugriff;
using ElvoNex.Implementationen.Exporte.Abbildungen;
using Implementationen;

namespace ElvoNex.Implementationen.Exporte
{
    public class SeakExportMapper : DatenMapper<SeakExport>, ISeakExportMapper
    {
        #region private:
        private readonly ISeakExportSchreiber _SeakExportSchreiber;
        /// <summary>
        /// Target file name, validated and stored by _Initialisiere for use when the export file is
        /// prepared.
        /// </summary>
        private string _Dateiname;
        private DateTime _ExportDatum;
        /// <summary>
        /// Set once the file is prepared and the header written; reset at the start of each run so
        /// every export gets its own header.
        /// </summary>
        private bool _IstDateikopfGeschrieben;
        #endregion
        public SeakExportMapper()
            : this(new SeakExportSchreiber())
        {
            #region Codezeilen
            #endregion Codezeilen
        }

        public SeakExportMapper(ISeakExportSchreiber seakExportSchreiber)
        {
            #region Codezeilen
            _SeakExportSchreiber = seakExportSchreiber;
            #endregion Codezeilen
        }

        public SeakExportMapper(IDbZugriff dbZugriff, ISeakExportSchreiber seakExportSchreiber)
            : base(dbZugriff)
        {
            #region Codezeilen
            _SeakExportSchreiber = seakExportSchreiber;
            #endregion
        }

        #region Overrides of DatenMapper<SeakExport>
        protected override void _DefiniereGenerierteSqlStatements()
        {
            #region Codezeilen
            _SqlSelectAlle = @"
SELECT bkor_budat AS Datum
	  ,fili_fili AS Krit1
	  ,ISNULL(bkor_warengrp, '') AS Krit2
      ,CONVERT(VARCHAR(6), fili_fili) + '.'  + CONVERT(VARCHAR(2), bkor_kasse) + '.'  + CONVERT(VARCHAR(6), bkor_key_kast) + '.'  + CONVERT(VARCHAR(6), bkor_bonnr)  AS BelegId
      ,pers_pers AS VerkaeuferNr
	  ,SUM((bkor_menge * -1) * bkor_vk_ist_brutto) AS Umsatz
	  ,SUM((bkor_menge * -1) * (bkor_vk_ist_netto - bkor_ek_netto)) AS RohErtrag
	  ,SUM((bkor_menge * -1)) AS ArtikelAnzahl
  FROM dbo.bkor 
     LEFT JOIN dbo.pers ON bkor_key_pers = pers_key_pers
	 LEFT JOIN dbo.fili ON fili_key_fili = bkor_key_fili
 WHERE bkor_mandant = @Mandant
   AND bkor_buchart IN (9,16)
   AND bkor_bestandsart IN ('B','F')
   AND bkor_Kasse is not null
   AND bkor_Kasse > 0
   AND bkor_key_kast is not null
   AND bkor_key_kast > 0
<<PlatzhalterWhere>>
GROUP BY bkor_budat
	    ,fili_fili, bkor_warengrp 
        ,CONVERT(VARCHAR(6), fili_fili) + '.'  + CONVERT(VARCHAR(2), bkor_kasse) + '.'  + CONVERT(VARCHAR(6), bkor_key_kast) + '.'  + CONVERT(VARCHAR(6), bkor_bonnr)  
		,pers_pers
ORDER BY 1,2,3
";
            #endregion Codezeilen
        }

        protected override void _LiesDatenInListeAus(IDataReader reader, IList<SeakExport> ergebnisliste)
        {
            #region Codezeilen
            // The result list is never filled; each row is consumed only for its side effect of
            // being written to the file.
            while (reader.Read())
            {
                ErzeugeUndAktualisiereDatenObjektAus(reader);
            }
            #endregion Codezeilen
        }
        #endregion Overrides of DatenMapper<SeakExport>

        public FehlerObjekt ErmittelUndSchreibeDaten(ServerParameter serverParameter, string dateiname, DateTime exportDatum)
        {
            #region Codezeilen
            // Order matters: initialisation resets errors and the header flag before any row is
            // written, and the move runs only after all rows have been processed.
            _Initialisiere(serverParameter, dateiname, exportDatum);
            _ErmittelUndSchreibeDaten();
            _VerschiebeExport();
            return AktuelleFehlermeldungen;
            #endregion Codezeilen
        }

        private void _BereiteFuerDenExportVorUndSchreibeDateikopf()
        {
            #region Codezeilen
            if (_IstDateikopfGeschrieben) return;
            _SeakExportSchreiber.BereiteCsvExportVor(_Dateiname);
            _SeakExportSchreiber.SchreibeDateikopf();
            _IstDateikopfGeschrieben = true;
            #endregion Codezeilen
        }

        private void _Initialisiere(ServerParameter serverParameter, string dateiname, DateTime exportDatum)
        {
            #region Codezeilen
            _PruefeServerParameter(serverParameter);
            _PruefeDateiname(dateiname);
            _PruefeExportdatum(exportDatum);
            // A fresh error collection per run, so messages from an earlier export are not
            // returned again.
            AktuelleFehlermeldungen = new FehlerObjekt();
            _IstDateikopfGeschrieben = false;
            #endregion Codezeilen
        }

        private void _PruefeDateiname(string dateiname)
        {
            #region Codezeilen
            // An empty name is rejected the same way as null, with ArgumentNullException.
            if (string.IsNullOrEmpty(dateiname)) throw new ArgumentNullException("dateiname");
            _Dateiname = dateiname;
            #endregion
        }

        private void _PruefeExportdatum(DateTime exportDatum)
        {
            #region Codezeilen
            // Only DateTime.MinValue can satisfy this, so it rejects an unset default date.
            if (exportDatum <= DateTime.MinValue) throw new ArgumentNullException("exportDatum");
            _ExportDatum = exportDatum;
            #endregion
        }

        private void _ErmittelUndSchreibeDaten()
        {
            #region Codezeilen
            IDataParameter[] parameter =
            {
                Abfragen.ErzeugeParameter("@Mandant", _ServerParameter.Mandant),
                Abfragen.ErzeugeParameter("@ExportDatum", _ExportDatum)
            };
            // Restricts the query to bookings on or after the export date; without the replacement
            // the literal placeholder would reach the database.
            string sql = _SqlSelectAlle.Replace("<<PlatzhalterWhere>>", "AND bkor_budat >= @ExportDatum");
            _FuehreSqlStatementAus(_ServerParameter, parameter, sql);
            #endregion
        }

        private void _VerschiebeExport()
        {
            #region Codezeilen
            // A failed move does not throw to the caller; its message is added to the errors that
            // ErmittelUndSchreibeDaten returns.
            try
            {
                _SeakExportSchreiber.VerschiebeCsvExport();
            }
            catch (Exception e)
            {
                AktuelleFehlermeldungen.Add(e.Message);
            }
            #endregion
        }

        #region Overrides of DatenMapper<SeakExport>
        public override SeakExport ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            #region Codezeilen
            // Called for every row, but the flag makes only the first call prepare the file and
            // write the header.
            _BereiteFuerDenExportVorUndSchreibeDateikopf();
            SeakExport seakExport = null;
            try
            {
                // Filial and seller numbers are read as decimal and cast to int, dropping any
                // fraction. If reading, converting or writing fails, the message is recorded and
                // null is returned for this row while later rows continue.
                seakExport = new SeakExport
                {
                    Mandant = _ServerParameter.Mandant,
                    BuchungsDatum = _ErmittleWert<DateTime>(datensatz, "Datum"),
                    FilialNr = (int)_ErmittleWert<decimal>(datensatz, "Krit1"),
                    Warengruppe = _ErmittleWert<string>(datensatz, "Krit2"),
                    BelegId = _ErmittleWert<string>(datensatz, "BelegId"),
                    VerkaeuferNr = (int)_ErmittleWert<decimal>(datensatz, "VerkaeuferNr"),
                    Umsatz = _ErmittleWert<decimal>(datensatz, "Umsatz"),
                    RohErtrag = _ErmittleWert<decimal>(datensatz, "RohErtrag"),
                    ArtikelAnzahl = _ErmittleWert<decimal>(datensatz, "ArtikelAnzahl")
                };
                _SeakExportSchreiber.SchreibeCsvZeile(seakExport);
            }
            catch (Exception ex)
            {
                AktuelleFehlermeldungen.Add(ex.Message);
            }
            return seakExport;
            #endregion Codezeilen
        }

        protected override void _PruefeSchluesselFelder(SeakExport element)
        {
            // This mapper only reads for export; the save and delete hooks below throw likewise.
            throw new NotSupportedException();
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(SeakExport element)
        {
            throw new NotSupportedException();
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(SeakExport element)
        {
            throw new NotSupportedException();
        }
        #endregion Overrides of DatenMapper<SeakExport>
    }
}

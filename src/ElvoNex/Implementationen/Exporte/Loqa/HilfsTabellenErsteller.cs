/*
 * Creates, fills and drops a helper table that lists the article keys, position references and
 * supplier keys of one Mandant whose data changed after a given time. The constructor fixes the
 * table name, stores the query executor and builds both SQL texts.
 * ErstelleDatenbankTabelleUndFuelle inserts the table name into the create-and-fill script, binds
 * @Mandant and @DatumLetzteAusfuehrung and runs it. It reports failure as an error object instead
 * of throwing. Callers create the table, read it under Tabellenname, and remove it with
 * LoescheDatenbankTabelle.
 */
using System;
using System.Data;
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte.Loqa
{
    public class HilfsTabellenErsteller : IHilfsTabellenErsteller
    {
        /// <summary>
        /// Set only in the constructor; both SQL texts embed it, so it must be set before either
        /// text is built.
        /// </summary>
        private string _TabellenName;
        protected string _SqlStatementErzeugeTabelleUndFuelle;
        protected string _SqlDropTable;
        protected IAbfragenAusfuehrer _AbfragenAusfuehrer;

        public string Tabellenname
        {
            get { return _TabellenName; }
        }

        public HilfsTabellenErsteller()
            : this(new AbfragenAusfuehrer())
        {
            
        }

        public HilfsTabellenErsteller(IAbfragenAusfuehrer abfragenAusfuehrer)
        {
            _TabellenName = "_TempLoqaArtikel";
            _AbfragenAusfuehrer = abfragenAusfuehrer;
            // The table name is assigned first because _ErstelleSqlDropTable interpolates it at
            // once; reversing the order would build the drop statement with a null name.
            _DefiniereSqlStatementErzeugeTabelleUndFuelle();
            _ErstelleSqlDropTable();
        }

        private void _DefiniereSqlStatementErzeugeTabelleUndFuelle()
        {
            // The batch first collects into #TmpArtikel the undeleted articles of @Mandant whose
            // article, variant, attribute or stock row was edited after @DatumLetzteAusfuehrung.
            // It then drops any existing table named {0} and refills it with the union of EAN rows
            // that carry a supplier key and stock positions that have no such EAN row. Finally it
            // drops the temporary table.
            _SqlStatementErzeugeTabelleUndFuelle = @"
SELECT DISTINCT agru_mandant AS Mandant, agru_key_agru AS KeyAgru, aaus_key_aaus AS KeyAaus, agru_key_lief AS KeyLief, agru_deldat
Into #TmpArtikel
  FROM dbo.agru 	   
       LEFT JOIN dbo.aaus ON aaus_mandant = agru_mandant AND aaus_key_agru = agru_key_agru 
       LEFT JOIN dbo.attr ON attr_mandant = agru_mandant AND attr_key_agru = agru_key_agru AND attr_key_aaus = aaus_key_aaus 
	   LEFT JOIN dbo.abes ON abes_mandant = agru_mandant AND abes_key_agru = agru_key_agru AND abes_key_aaus = aaus_key_aaus
 WHERE agru_mandant = @Mandant
   AND agru_deldat IS NULL    
   AND ((agru_editdat > @DatumLetzteAusfuehrung) OR (aaus_editdat > @DatumLetzteAusfuehrung) OR (attr_editdat IS NOT NULL AND (attr_editdat > @DatumLetzteAusfuehrung) OR abes_editdat_bestand > @DatumLetzteAusfuehrung))
    
 IF EXISTS (SELECT * FROM sys.objects WHERE name = '{0}')
  DROP TABLE dbo.{0} 

 SELECT aean_key_agru KeyAgru, aean_key_aaus KeyAaus, aean_pos_ref PosRef, KeyLief
  INTO dbo.{0}
FROM dbo.aean WITH (NOLOCK)
  JOIN #TmpArtikel ON Mandant = aean_mandant AND KeyAgru = aean_key_agru AND KeyAaus = aean_key_aaus
  LEFT JOIN abes WITH (NOLOCK) ON aean_mandant = abes_mandant and aean_key_agru = abes_key_agru and aean_key_aaus = abes_key_aaus and aean_pos_ref = abes_pos_ref
WHERE aean_key_lief is not null
UNION 
SELECT abes_key_agru, abes_key_aaus KeyAaus, abes_pos_ref, KeyLief 
  FROM dbo.abes WITH (NOLOCK)
  JOIN #TmpArtikel ON mandant = abes_mandant AND KeyAgru = abes_key_agru AND KeyAaus = abes_key_aaus
  LEFT JOIN aean WITH (NOLOCK) ON aean_mandant = abes_mandant and aean_key_agru = abes_key_agru and aean_key_aaus = abes_key_aaus AND aean_pos_ref = abes_pos_ref AND aean_key_lief is not null
WHERE aean_mandant IS NULL

Drop Table #TmpArtikel";
        }

        public FehlerObjekt ErstelleDatenbankTabelleUndFuelle(ServerParameter serverParameter, DateTime letzteAusfuehrung)
        {
            try
            {
                // string.Format reads braces as placeholders, so the script may contain no braces
                // other than {0}.
                _SqlStatementErzeugeTabelleUndFuelle = string.Format(_SqlStatementErzeugeTabelleUndFuelle, _TabellenName);
                var parameters = _ErstelleParameter(serverParameter.Mandant, letzteAusfuehrung);
                _AbfragenAusfuehrer.FuehreStatementAus(serverParameter, _SqlStatementErzeugeTabelleUndFuelle, parameters);
                // An empty FehlerObjekt means success; any exception from formatting or execution
                // becomes an error object holding only its message.
                return new FehlerObjekt();
            }
            catch (Exception e)
            {
                return new FehlerObjekt(e.Message);
            }
        }

        protected IDataParameter[] _ErstelleParameter(byte mandant, DateTime letzteAusfuehrung)
        {
            return new IDataParameter[] { _AbfragenAusfuehrer.ErzeugeParameter("@Mandant", mandant), _AbfragenAusfuehrer.ErzeugeParameter("@DatumLetzteAusfuehrung", letzteAusfuehrung) };
        }

        /// <summary>
        /// Unlike the create method, this call catches nothing, so a database error reaches the
        /// caller.
        /// </summary>
        public void LoescheDatenbankTabelle(ServerParameter serverParameter)
        {
            _AbfragenAusfuehrer.FuehreStatementAus(serverParameter, _SqlDropTable, new IDataParameter[0]);
        }

        protected void _ErstelleSqlDropTable()
        {
            // The existence check limits the drop to a user table (type U) of that name, so the
            // statement also runs without error when the table does not exist.
            _SqlDropTable =
                $"IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[{_TabellenName}]') AND type in (N'U')) DROP TABLE dbo.{_TabellenName}; ";
        }
    }
}

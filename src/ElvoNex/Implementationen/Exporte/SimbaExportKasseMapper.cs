/*
 * Loads, for one client, every active register flagged for the interface together with each
 * calendar day that has position or payment rows since that register's last export, or since a
 * given start date when it has none. The query yields one row per register and day, and reading
 * folds the rows into one object per register with a growing list of days. The save, delete and
 * key check overrides throw, so only reading is supported.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;

using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte
{
    public class SimbaExportKasseMapper : DatenMapper<SimbaExportKasse>, ISimbaExportKasseMapper
    {
        protected override void _DefiniereGenerierteSqlStatements()
        {
            // DATEADD(dd, DATEDIFF(dd, 0, x), 0) cuts a timestamp to midnight, so edits at 09:00
            // and 17:00 of one day give one row. Rows are kept only for registers with kass_aktiv
            // = 1 and kass_schnittstelle = 1 and for receipts with kabk_schulungsmodus = 0. The
            // cut-off uses >=, so the day of the last export is read again. UNION drops a day
            // found in both tables, and ORDER BY uses the first part's column names because a
            // union takes its names from there.
            _SqlSelectAlle = @"
SELECT kabp_mandant, kabp_key_fili, kabp_kasse, DATEADD(dd, DATEDIFF(dd, 0, kabp_editdat), 0) tag 
  FROM dbo.kabp
  JOIN kass on kass_mandant = kabp_mandant AND kass_key_fili = kabp_key_fili AND kass_kasse = kabp_kasse AND kass_aktiv = 1 AND kass_schnittstelle = 1
  JOIN kabk on kabk_mandant = kabp_mandant and kabk_key_fili = kabp_key_fili and kabk_kasse = kabp_kasse AND kabk_key_kast = kabp_key_kast and kabk_bonnr = kabp_bonnr AND kabk_schulungsmodus = 0
WHERE kabp_mandant  = @Mandant
   AND kabp_editdat >= ISNULL((SELECT max(exps_exportdatum) FROM dbo.exps WHERE exps_mandant = kabp_mandant AND exps_key_fili = kabp_key_fili AND exps_kasse = kabp_kasse), @dStartDatum)
GROUP BY kabp_mandant, kabp_key_fili, kabp_kasse, DATEADD(dd, DATEDIFF(dd, 0, kabp_editdat), 0) 
UNION
SELECT kabz_mandant, kabz_key_fili, kabz_kasse, DATEADD(dd, DATEDIFF(dd, 0, kabz_editdat), 0) tag  FROM dbo.kabz
  JOIN kass on kass_mandant = kabz_mandant AND kass_key_fili = kabz_key_fili AND kass_kasse = kabz_kasse AND kass_aktiv = 1 AND kass_schnittstelle = 1
  JOIN kabk on kabk_mandant = kabz_mandant and kabk_key_fili = kabz_key_fili and kabk_kasse = kabz_kasse AND kabk_key_kast = kabz_key_kast and kabk_bonnr = kabz_bonnr AND kabk_schulungsmodus = 0
WHERE kabz_mandant  = @Mandant
   AND kabz_editdat >= ISNULL((SELECT max(exps_exportdatum) FROM dbo.exps WHERE exps_mandant = kabz_mandant AND exps_key_fili = kabz_key_fili AND exps_kasse = kabz_kasse), @dStartDatum)
GROUP BY kabz_mandant, kabz_key_fili, kabz_kasse, DATEADD(dd, DATEDIFF(dd, 0, kabz_editdat), 0)
ORDER BY kabp_mandant, kabp_key_fili, kabp_kasse, tag";
        }

        public IList<SimbaExportKasse> HoleAlleSimbaExportKassen(ServerParameter parameter, System.DateTime startDatum)
        {
            // @Mandant limits both parts of the union to the caller's client; @dStartDatum only
            // applies to registers with no row in exps.
            IDataParameter[] parameters =
                      {
                Abfragen.ErzeugeParameter("@Mandant", parameter.Mandant),
                          Abfragen.ErzeugeParameter("@dStartDatum", startDatum)
                      };

            return _FuehreSqlStatementAus(parameter, parameters, _SqlSelectAlle);
        }

        protected override void _LiesDatenInListeAus(IDataReader reader, IList<SimbaExportKasse> ergebnisliste)
        {
            while (reader.Read())
            {
                _ErweitereErgebnisliste(reader, ergebnisliste);
            }
        }

        /// <summary>
        /// Each row becomes a new object with a single day; if the register is already in the list,
        /// only that day is appended and the new object is dropped. Example: rows (1, 10, 2, day A)
        /// and (1, 10, 2, day B) give one register with Tage [A, B].
        /// </summary>
        private void _ErweitereErgebnisliste(IDataReader reader, IList<SimbaExportKasse> ergebnisliste)
        {
            var kasseNeu = ErzeugeDatenObjektAus(reader);
            
            var exportKasse = _ErmittleExportKasseAusErgebnisliste(ergebnisliste, kasseNeu);
            if (exportKasse == null)
            {
                ergebnisliste.Add(kasseNeu);
                return;
            }

            // The query's ORDER BY delivers the days ascending within each register, so Tage stays
            // sorted.
            exportKasse.Tage.Add(kasseNeu.Tage.First());
        }

        private SimbaExportKasse _ErmittleExportKasseAusErgebnisliste(IEnumerable<SimbaExportKasse> ergebnisliste, SimbaExportKasse kasseNeu)
        {
            // A register is identified by client, branch key and register number; the search is
            // linear over the list built so far.
            return ergebnisliste.FirstOrDefault(x => x.Mandant.Equals(kasseNeu.Mandant) && x.KeyFili.Equals(kasseNeu.KeyFili) && x.Kasse.Equals(kasseNeu.Kasse));
        }

        /// <summary>
        /// Column names of the first SELECT are used, which also fit rows from the payment part
        /// since the union names its columns that way.
        /// </summary>
        public override SimbaExportKasse ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            return new SimbaExportKasse
            {
                Mandant = _ErmittleWert<byte>(datensatz, "kabp_mandant"),
                KeyFili = _ErmittleWert<int>(datensatz, "kabp_key_fili"),
                Kasse = _ErmittleWert<byte>(datensatz, "kabp_kasse"),
                Tage = new List<System.DateTime>() { _ErmittleWert<System.DateTime>(datensatz, "tag") }
            };
        }

        /// <summary>
        /// These three overrides throw NotImplementedException on every call.
        /// </summary>
        protected override void _PruefeSchluesselFelder(SimbaExportKasse element)
        {
            throw new System.NotImplementedException();
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(SimbaExportKasse element)
        {
            throw new System.NotImplementedException();
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(SimbaExportKasse element)
        {
            throw new System.NotImplementedException();
        }
    }
}

/*
 * ErmittelUndSchreibeDaten exports one till. It first stores the till in _Kasse and prepares the
 * writer. It then runs _SqlSelectAlle once for each day in Tage, with that day's bounds, and
 * passes every returned SimbaExport to the writer. Finally it asks the writer to move the result
 * into place. Any exception stops the loop, so the move step is skipped, and the exception ends up
 * in the returned error object.
 */
using System;
using System.Data;
using System.Globalization;
using ElvoNex.Datenzugriff;
using ElvoNex.Implementationen.Exporte.Abbildungen;
using ElvoNex.Tools.CsvExport;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte
{
    /// <summary>
    /// Reads the receipt totals of a till for its days, from its last recorded export on, one row
    /// per receipt, day and accounting position (counter account from fiko for the branch's
    /// country), and writes them into the till's file.
    /// </summary>
    public class SimbaExportMapper : DatenMapper<SimbaExport>, ISimbaExportMapper
    {
        /// <summary>
        /// Receives every row; the parameterless constructor uses SimbaExportSchreiber, and the
        /// other constructor lets a different writer be injected.
        /// </summary>
        private readonly ICsvExportSchreiber<SimbaExport> _Schreiber;
        /// <summary>
        /// Set before the first query, so ErzeugeDatenObjektAus can copy Mandant, Konto,
        /// Kostenstelle and Hauswaehrung of this till into each row.
        /// </summary>
        private SimbaExportKasse _Kasse;

        public SimbaExportMapper() : this(new SimbaExportSchreiber())
        {
        }

        public SimbaExportMapper(ICsvExportSchreiber<SimbaExport> schreiber)
        {
            _Schreiber = schreiber;
        }

        protected override void _DefiniereGenerierteSqlStatements()
        {
            // Sums kabp_betrag per receipt, day, kabp_posart and kabp_mwstkz, so one receipt can
            // yield several rows with the same bonnr. DATEADD(dd, DATEDIFF(dd, 0, x), 0) cuts the
            // time off the edit date. Gegenkonto is the highest fiko_konto with the same posart
            // and mwstkz in the land of branch @KeyFili. Only receipts whose kabk header has
            // kabk_schulungsmodus = 0 are counted. The lower bound is the later of @Von and this
            // till's latest exps_exportdatum. For example, if the last export is at 14:00 of the
            // queried day, only rows from 14:00 on are read.
            _SqlSelectAlle = @"
SELECT kabp_bonnr, DATEADD(dd, DATEDIFF(dd, 0, kabp_editdat), 0) tag, SUM(kabp_betrag) betrag,
       (SELECT MAX(fiko_konto) FROM dbo.fiko JOIN dbo.fili ON fili_mandant = fiko_mandant AND fili_key_fili = @KeyFili AND fili_land = fiko_mwst_land
         WHERE fiko_mandant = kabp_mandant AND fiko_posart = kabp_posart AND fiko_mwstkz = kabp_mwstkz) gegenkonto
  FROM dbo.kabp
  JOIN kabk on kabk_mandant = kabp_mandant and kabk_key_fili = kabp_key_fili and kabk_kasse = kabp_kasse AND kabk_key_kast = kabp_key_kast and kabk_bonnr = kabp_bonnr AND kabk_schulungsmodus = 0
 WHERE kabp_mandant = @Mandant AND kabp_key_fili = @KeyFili AND kabp_kasse = @Kasse AND kabp_editdat >= @Von AND kabp_editdat < @Bis
   AND kabp_editdat >= ISNULL((SELECT max(exps_exportdatum) FROM dbo.exps WHERE exps_mandant = @Mandant AND exps_key_fili = @KeyFili AND exps_kasse = @Kasse), @Von)
 GROUP BY kabp_mandant, kabp_bonnr, DATEADD(dd, DATEDIFF(dd, 0, kabp_editdat), 0), kabp_posart, kabp_mwstkz
 ORDER BY tag, kabp_bonnr";
        }

        public FehlerObjekt ErmittelUndSchreibeDaten(ServerParameter serverParameter, SimbaExportKasse exportKasse)
        {
            _Initialisiere();
            _Kasse = exportKasse;
            try
            {
                // Must run before any row is written; it prepares the writer for
                // exportKasse.Dateiname.
                _Schreiber.BereiteCsvExportVor(exportKasse.Dateiname);
                // With an empty Tage list no query runs; only the prepare and move steps happen.
                foreach (var tag in exportKasse.Tage)
                {
                    foreach (var buchung in _FuehreSqlStatementAus(serverParameter, _ParameterFuer(exportKasse, tag), _SqlSelectAlle))
                        _Schreiber.SchreibeCsvZeile(buchung);
                }
                // Reached only after every day has been written; an exception on any day skips it.
                _Schreiber.VerschiebeCsvExport();
            }
            catch (Exception ex)
            {
                // Keeps the message together with the exception; nothing is rethrown, so the
                // caller sees failures only through the returned object.
                AktuelleFehlermeldungen.Add(ex.Message, ex);
            }
            return AktuelleFehlermeldungen;
        }

        /// <summary>
        /// Maps one row of _SqlSelectAlle by its column names, and takes the till-level fields from
        /// _Kasse.
        /// </summary>
        public override SimbaExport ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            int gegenkonto;
            // Gegenkonto is read as text and parsed. Text that is missing or not an integer, for
            // example "12a", leaves the value at 0, while "4711" gives 4711.
            int.TryParse(_ErmittleWert<string>(datensatz, "gegenkonto"), NumberStyles.Integer, CultureInfo.InvariantCulture, out gegenkonto);
            // SatzKennung is always "0", Buchungsbetrag is the summed amount, and BelegDatum is
            // the day with the time cut off.
            return new SimbaExport
            {
                Mandant = _Kasse.Mandant,
                SatzKennung = "0",
                Buchungsbetrag = _ErmittleWert<decimal>(datensatz, "betrag"),
                Gegenkonto = gegenkonto,
                BelegNummer = _ErmittleWert<int>(datensatz, "kabp_bonnr").ToString(CultureInfo.InvariantCulture),
                BelegDatum = _ErmittleWert<DateTime>(datensatz, "tag"),
                Konto = _Kasse.Konto,
                Kostenstelle = _Kasse.Kostenstelle,
                Waehrung = _Kasse.Hauswaehrung
            };
        }

        private static IDataParameter[] _ParameterFuer(SimbaExportKasse kasse, DateTime tag)
        {
            return new[]
            {
                Abfragen.ErzeugeParameter("@KeyFili", kasse.KeyFili),
                Abfragen.ErzeugeParameter("@Kasse", kasse.Kasse),
                Abfragen.ErzeugeParameter("@Von", tag.Date),
                Abfragen.ErzeugeParameter("@Bis", tag.Date.AddDays(1))
            };
        }
    }
}

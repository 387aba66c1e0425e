/*
 * Runs the till export twice against seeded tills, receipts and branch and account rows, then
 * checks the SCS files on the FTP target and the rows logged in exps. The constructor seeds
 * branches 10 and 11 with one till each, an fkfi row for branch 10 and two fiko accounts. The test
 * adds more tills and receipts and pins the clock between runs, so that each run takes only the
 * receipts up to its own time.
 */
using System;
using System.IO;
using System.Linq;
using ElvoNex.Implementationen.Exporte;
using ElvoNex.Tests.Datenbank;
using GlobaleDefinitionen;
using Implementationen;
using Xunit;

namespace ElvoNex.Tests.Exporte
{
    /// <summary>
    /// The till accounting export through SimbaExportTaskAusfuehrer, against PostgreSQL and the FTP
    /// server.
    /// </summary>
    [Collection("Datenbank")]
    public class SimbaExportTests : ExportTestBasis
    {

        public SimbaExportTests(DatenbankFixture db)
            : base(db, "opti edem fili mans fkfi fiko exps kass kabk kabp kabz")
        {
            _Option(5002, _Transfer);
            _Option(5400, "01.12.2026");
            _Db.Sql("INSERT INTO mans VALUES (1, '4300000000001', 'EUR')");
            _Db.Sql("INSERT INTO fili (fili_mandant, fili_key_fili, fili_fili, fili_land) VALUES (1, 10, 7, 'D'), (1, 11, 8, 'D')");
            _Db.Sql("INSERT INTO fkfi VALUES (1, 10, 55, 100, 1600, NULL, NULL)");
            _Db.Sql("INSERT INTO fiko VALUES (1, 1, 1, 'D', 19, 'Umsatz 19', NULL, '8400', NULL, NULL), (1, 1, 1, 'A', 20, 'Umsatz 20', NULL, '9400', NULL, NULL)");
            _Db.Sql("INSERT INTO kass VALUES (1, 10, 2, 'Kasse 2', true, true), (1, 11, 1, 'Kasse 1', true, true)");
        }

        /// <summary>
        /// Adds one receipt, a kabk header plus one kabp line; zeit is an SQL expression placed
        /// unquoted, and the amount uses invariant culture so the SQL always gets a dot decimal.
        /// </summary>
        private void _Bon(int fili, int kasse, int bon, decimal betrag, string zeit)
        {
            _Db.Sql($"INSERT INTO kabk VALUES (1, {fili}, {kasse}, 1, {bon}, false); INSERT INTO kabp VALUES (1, {fili}, {kasse}, 1, {bon}, 1, 1, {betrag.ToString(System.Globalization.CultureInfo.InvariantCulture)}, {zeit})");
        }

        [Fact]
        public void Kassen_werden_je_Datei_exportiert_protokolliert_und_hochgeladen()
        {
            // Only tills 2 at branch 10 should produce files; till 1 at branch 11, tills 3 and 4
            // and the kabz receipt are expected to add none, as the count of two files shows.
            var ftp = _Db.Ziel(1, "SIMBAEXP");
            // Existing exps row with lfdnr 41 makes the runs number their files 0042 and 0043.
            _Db.Sql("INSERT INTO exps VALUES (1, 41, 10, 2, '2026-11-30', 'alt.SCS')");
            _Bon(10, 2, 1, 19.90m, "CURRENT_DATE - 1 + TIME '10:00'");
            _Bon(10, 2, 2, 5.10m, "CURRENT_DATE - 1 + TIME '11:00'");
            _Bon(10, 2, 4, 3.00m, "CURRENT_DATE + TIME '09:00'");
            _Bon(11, 1, 3, 7.00m, "CURRENT_DATE - 1 + TIME '12:00'");
            _Db.Sql("INSERT INTO kass VALUES (1, 10, 3, 'Kasse 3', false, true), (1, 10, 4, 'Kasse 4', true, false)");
            _Db.Sql("INSERT INTO kabk VALUES (1, 10, 3, 1, 6, false); INSERT INTO kabz VALUES (1, 10, 3, 1, 6, CURRENT_DATE - 1 + TIME '10:00')");
            _Bon(10, 4, 7, 9.00m, "CURRENT_DATE - 1 + TIME '10:00'");
            var alt = DatumsHelper.Jetzt;
            try
            {
                // At 12:00 the first run takes receipts 1, 2 and 4 (today 09:00); receipt 5 at
                // 13:00 only falls to the second run at 14:00.
                DatumsHelper.Jetzt = () => DateTime.Today.AddHours(12);
                new SimbaExportTaskAusfuehrer().FuehreAus(new Task(), _Parameter);
                _Bon(10, 2, 5, 8.00m, "CURRENT_DATE + TIME '13:00'");
                DatumsHelper.Jetzt = () => DateTime.Today.AddHours(14);
                new SimbaExportTaskAusfuehrer().FuehreAus(new Task(), _Parameter);
            }
            finally
            {
                // Restored in finally so later tests see the real clock.
                DatumsHelper.Jetzt = alt;
            }

            // 55 and F007K2 trace to the fkfi row and to branch number 7 with till 2, followed by
            // today as ddMMyy and lfdnr 42.
            var name = $"55-F007K2{DateTime.Today:ddMMyy}0042.SCS";
            var zeilen = File.ReadAllLines(Path.Combine(ftp, name));
            Assert.Equal(3, zeilen.Length);
            // The amount uses a comma decimal, then fiko account 8400, receipt number 1,
            // yesterday's date as ddMMyyyy, and 1600 and 100 from the fkfi row.
            Assert.StartsWith($"\"0\";19,90;;;8400;\"1\";;{DateTime.Today.AddDays(-1):ddMMyyyy};;1600;100;", zeilen[0]);
            Assert.EndsWith(";\"EUR\";;;;;;;;;;;;;;;;;;", zeilen[0]);
            Assert.StartsWith("\"0\";8,00;;;8400;\"5\";", File.ReadAllLines(Path.Combine(ftp, $"55-F007K2{DateTime.Today:ddMMyy}0043.SCS")).Single());
            Assert.Equal(2, Directory.GetFiles(ftp).Length);
            var exporte = new ExpsImplementation().HoleAlle(_Parameter).OrderBy(x => x.exps_lfdnr).ToList();
            Assert.Equal(new[] { 41, 42, 43 }, exporte.Select(x => x.exps_lfdnr));
            Assert.Equal(name, exporte[1].exps_dateiname);
        }
    }
}

/*
 * Writes SQL scripts into a temporary base folder, registers them in scri, and runs the script
 * export to check which ones run and where their CSV output lands. A script runs when its
 * frequency and weekday columns make it due, and its edem column picks the FTP target. Each run
 * stamps scri_letzteausfuehrung, and the tests rely on that stamp to keep a script from running
 * twice on one day.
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
    /// The SQL script export through SqlSkriptTaskAusfuehrer, against PostgreSQL and the FTP server.
    /// </summary>
    [Collection("Datenbank")]
    public class SqlSkriptExportTests : ExportTestBasis
    {
        /// <summary>
        /// Unique per test instance so parallel or repeated runs never share script files; the
        /// scripts live in its "other" subfolder.
        /// </summary>
        private readonly string _Basis = Path.Combine(Path.GetTempPath(), "elvonex-basis-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Sunday is 0, matching the weekday integers stored in scri.
        /// </summary>
        private readonly int _Heute = (int)DateTime.Today.DayOfWeek;

        public SqlSkriptExportTests(DatenbankFixture db)
            : base(db, "opti edem scri fili")
        {
            _Option(5002, _Transfer);
            _Option(5001, _Basis);
            _Db.Sql("INSERT INTO fili (fili_mandant, fili_key_fili, fili_fili, fili_kurz, fili_memo) VALUES (1, 10, 7, 'Mitte', NULL), (1, 11, 8, 'Nord ', 'x')");
            Directory.CreateDirectory(Path.Combine(_Basis, "other"));
            File.WriteAllText(Path.Combine(_Basis, "other", "filialen.sql"), "SELECT fili_fili, fili_kurz, fili_memo FROM dbo.fili ORDER BY fili_fili");
            File.WriteAllText(Path.Combine(_Basis, "other", "anzahl.sql"), "SELECT COUNT(*) AS anzahl FROM dbo.fili");
        }

        private void _Skript(string name, int frequenz, string wochentag, string edem, bool mitKopf = true)
        {
            // NULL for edem means the default target, and mitKopf decides whether a header row
            // with column names is written.
            _Db.Sql($"INSERT INTO scri VALUES (1, '{name}', {frequenz}, {wochentag}, NULL, false, {mitKopf}, {edem}, true)");
        }

        [Fact]
        public void Faellige_Skripte_werden_als_Csv_je_Ziel_hochgeladen_und_nur_einmal_am_Tag_ausgefuehrt()
        {
            var ftpStandard = _Db.Ziel(1, "SKRIPTEXP");
            var ftpEigen = _Db.Ziel(7, "EIGEN");
            _Skript("filialen.sql", 1, "NULL", "NULL");
            // Frequency 2 with today's weekday is due; edem 7 sends its output to the "EIGEN"
            // target instead of the default.
            _Skript("anzahl.sql", 2, _Heute.ToString(), "7", false);

            new SqlSkriptTaskAusfuehrer().FuehreAus(new Task(), _Parameter);

            // Strings are quoted, NULL becomes an empty quoted field and the trailing space of
            // 'Nord ' is trimmed.
            Assert.Equal(new[] { "fili_fili;fili_kurz;fili_memo", "7;\"Mitte\";\"\"", "8;\"Nord\";\"x\"" }, File.ReadAllLines(Path.Combine(ftpStandard, "filialen.csv")));
            Assert.Equal(new[] { "2" }, File.ReadAllLines(Path.Combine(ftpEigen, "anzahl.csv")));
            // No CSV may stay behind in the transfer folder after upload.
            Assert.Empty(Directory.GetFiles(_Transfer, "*.csv", SearchOption.AllDirectories));
            Assert.All(new ScriImplementation().HoleAlle(_Parameter), x => Assert.Equal(DateTime.Today, x.scri_letzteausfuehrung.Value.Date));

            File.Delete(Path.Combine(ftpStandard, "filialen.csv"));
            // Same day again: stamped scripts are skipped, so nothing new appears.
            new SqlSkriptTaskAusfuehrer().FuehreAus(new Task(), _Parameter);
            Assert.Empty(Directory.GetFiles(ftpStandard));
        }

        [Fact]
        public void Ungueltige_oder_nicht_faellige_Skripte_werden_uebersprungen()
        {
            var ftp = _Db.Ziel(1, "SKRIPTEXP");
            _Skript("filialen.sql", 3, "NULL", "NULL");
            _Skript("anzahl.sql", 2, "NULL", "NULL");
            _Skript("fehlt.sql", 1, "NULL", "NULL");
            // Tomorrow's weekday, and weekday 9 below, never matches today, so neither runs.
            _Skript("woche.sql", 2, ((_Heute + 1) % 7).ToString(), "NULL");
            _Skript("tag.sql", 2, "9", "NULL");

            new SqlSkriptTaskAusfuehrer().FuehreAus(new Task(), _Parameter);

            // The FTP folder is never created because no script produced output.
            Assert.False(Directory.Exists(ftp));
            // The missing script file is still stamped, unlike the scripts that were not due.
            Assert.Equal(new[] { "fehlt.sql" }, new ScriImplementation().HoleAlle(_Parameter).Where(x => x.scri_letzteausfuehrung.HasValue).Select(x => x.scri_script));
        }
    }
}

/*
 * Runs the image upload against the test database and a local FTP server, using a temporary folder
 * with three files of different ages. The constructor writes the files and backdates them, so the
 * cutoff taken from the task's last run, or its fallback when there is none, selects a known
 * subset. Each test then checks which files reach the bilder folder of each target in edem.
 */
using System;
using System.IO;
using System.Linq;
using ElvoNex.Implementationen;
using ElvoNex.Tests.Datenbank;
using GlobaleDefinitionen;
using Xunit;

namespace ElvoNex.Tests.Exporte
{
    /// <summary>
    /// The new images upload through NeueBilderHochladenTaskAusfuehrer, against PostgreSQL and the
    /// FTP server.
    /// </summary>
    [Collection("Datenbank")]
    public class BilderHochladenTests : ExportTestBasis
    {
        /// <summary>
        /// A new folder name per test instance keeps test runs apart.
        /// </summary>
        private readonly string _Bilder = Path.Combine(Path.GetTempPath(), "elvonex-bilder-" + Guid.NewGuid().ToString("N"));

        public BilderHochladenTests(DatenbankFixture db)
            : base(db, "opti edem")
        {
            _Option(5000, _Bilder);
            Directory.CreateDirectory(_Bilder);
            foreach (var (name, tage) in new[] { ("alt.jpg", -10), ("neu1.jpg", -2), ("neu2.jpg", 0) })
            {
                File.WriteAllText(Path.Combine(_Bilder, name), name);
                // The files are 10 days, 2 days and 0 days old, each moved back one more minute,
                // so no write time lies after the moment the upload runs.
                File.SetLastWriteTime(Path.Combine(_Bilder, name), DateTime.Now.AddDays(tage).AddMinutes(-1));
            }
        }

        [Fact]
        public void Geaenderte_Bilder_gehen_in_den_Bilderordner_jedes_Ziels()
        {
            var ziel1 = _Db.Ziel(1, "BILDEXP");
            var ziel2 = _Db.Ziel(2, "BILDEXP");

            // A last run 5 days ago selects neu1.jpg and neu2.jpg but not alt.jpg.
            new NeueBilderHochladenTaskAusfuehrer().FuehreAus(new Task { task_letzteausfuehrung = DateTime.Now.AddDays(-5) }, _Parameter);

            Assert.Equal(new[] { "neu1.jpg", "neu2.jpg" }, Directory.GetFiles(Path.Combine(ziel1, "bilder")).Select(Path.GetFileName).OrderBy(x => x));
            Assert.Equal(new[] { "neu1.jpg", "neu2.jpg" }, Directory.GetFiles(Path.Combine(ziel2, "bilder")).Select(Path.GetFileName).OrderBy(x => x));
            // The source files stay in place after the upload.
            Assert.Equal(3, Directory.GetFiles(_Bilder).Length);
        }

        [Fact]
        public void Ohne_letzten_Lauf_gilt_gestern_und_der_erste_Uploadfehler_bricht_ab()
        {
            // Target 1 points at the FTP server with a wrong password, so its login fails.
            _Db.Sql("INSERT INTO edem VALUES (1, 'BILDEXP', '127.0.0.1', 2121, 'elvonex', 'falsch', '/x', '/x')");
            var ziel2 = _Db.Ziel(2, "BILDEXP");

            // With no last run, only neu2.jpg, written a minute ago, is selected; neu1.jpg, two
            // days old, is not.
            var fehler = new BilderFtpExportierer().Exportiere(_Parameter, new Task());

            Assert.Equal("Die Datei neu2.jpg konnte nicht hochgeladen werden: Code: 530 Message: Authentication failed.", fehler.Fehlermeldungen.Single().Fehlermeldung);
            // The first upload failure stops the run before target 2 is created.
            Assert.False(Directory.Exists(ziel2));

            _Db.Sql("DELETE FROM edem WHERE edem_edem = 1");
            // Once the failing target is removed, the same call succeeds.
            Assert.False(new BilderFtpExportierer().Exportiere(_Parameter, new Task()).HatFehler());
            Assert.Equal(new[] { "neu2.jpg" }, Directory.GetFiles(Path.Combine(ziel2, "bilder")).Select(Path.GetFileName));
        }

        [Fact]
        public void Ohne_Ziel_wird_abgebrochen()
        {
            var fehler = new BilderFtpExportierer().Exportiere(_Parameter, new Task());

            Assert.Equal("Keine Edem-Einträge gefunden. FTP-Upload abgebrochen", fehler.Fehlermeldungen.Single().Fehlermeldung);
        }
    }
}

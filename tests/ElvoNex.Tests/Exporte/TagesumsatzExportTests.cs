/*
 * Exports sales rows from taum as a semicolon CSV into the Tagesumsatz transfer folder, uploads it
 * to the FTP target and moves the sent file into a Gesendet subfolder. The tests cover the normal
 * run with deletion of old rows, the run with no sales, failures with no transfer path or no
 * target, and the uploader's file filter on its own. Branch key 10 and staff key 3 are seeded so
 * the export can turn them into branch number 7 and seller number 42.
 */
using System;
using System.IO;
using System.Linq;
using ElvoNex.Implementationen.Exporte;
using ElvoNex.Tests.Datenbank;
using GlobaleDefinitionen;
using Implementationen.EDI;
using Xunit;

namespace ElvoNex.Tests.Exporte
{
    /// <summary>
    /// The daily sales export as the start program runs it, against PostgreSQL and the FTP server.
    /// </summary>
    [Collection("Datenbank")]
    public class TagesumsatzExportTests : ExportTestBasis
    {

        public TagesumsatzExportTests(DatenbankFixture db)
            : base(db, "taum opti fili pers edem")
        {
            _Db.Sql($"INSERT INTO fili (fili_mandant, fili_key_fili, fili_fili) VALUES (1, 10, 7); INSERT INTO pers (pers_mandant, pers_key_pers, pers_pers) VALUES (1, 3, 42)");
        }

        [Fact]
        public void Tagesumsatz_wird_als_Csv_hochgeladen_und_alte_Umsaetze_geloescht()
        {
            _Option(5002, _Transfer);
            // With this set to 30, the row dated 40 days back is expected to be deleted while
            // today's row stays.
            _Option(9402, "30");
            var ftp = _Db.Ziel(1, "TAUMEXP");
            _Db.Sql("INSERT INTO taum VALUES (1, 1, CURRENT_DATE + TIME '09:15', 10, 2, 'WG1', 'B-1', 3, 19.99, 8.50, 2, NULL, 'L-1')");
            _Db.Sql("INSERT INTO taum VALUES (2, 1, CURRENT_DATE - 40, 10, 2, 'WG1', 'B-0', 3, 5, 2, 1, NULL, 'L-0')");

            new TagesumsatzExportTaskAusfuehrer().FuehreAus(new Task(), _Parameter);

            var datei = Directory.GetFiles(ftp, "Umsatz_*.csv").Single();
            var zeilen = File.ReadAllLines(datei);
            Assert.Equal("Datum;Uhrzeit;Filiale;KasNr;Warengruppe;HerstellerNr;BonNr;Verkaeufer;VKI;RG;Menge", zeilen[0]);
            Assert.Equal(2, zeilen.Length);
            // Output order differs from the table: L-1 lands in HerstellerNr before receipt B-1,
            // keys become branch 7 and seller 42, and decimals keep a dot.
            Assert.EndsWith(";09:15;7;2;WG1;L-1;B-1;42;19.99;8.50;2", zeilen[1]);
            // The uploaded file is moved, not copied, into Tagesumsatz/Gesendet under the transfer
            // path.
            Assert.True(File.Exists(Path.Combine(_Transfer, "Tagesumsatz", "Gesendet", Path.GetFileName(datei))));
            Assert.Equal(new[] { 1 }, new global::Implementationen.TaumImplementation().HoleAlle(_Parameter).Select(x => x.taum_id));
        }

        [Fact]
        public void Ohne_Umsaetze_endet_der_Export_mit_Meldung_ohne_Datei_und_loescht_nur_einmal_am_Tag()
        {
            _Option(5002, _Transfer);
            // Only a row far in the past, so there is nothing to export for the current day.
            _Db.Sql("INSERT INTO taum VALUES (2, 1, CURRENT_DATE - 400, 10, 2, 'WG1', 'B-0', 3, 5, 2, 1, NULL, 'L-0')");

            Assert.Equal("Keine Umsatzdaten vorhanden.", new TagesumsatzExportierer().Exportiere(_Parameter, DatumsHelper.Jetzt()));
            // No file and not even the transfer folder is created when there is nothing to export.
            Assert.False(Directory.Exists(_Transfer));
            // The old row stays after this run.
            Assert.Single(new global::Implementationen.TaumImplementation().HoleAlle(_Parameter));
        }

        [Fact]
        public void Ohne_Transferpfad_oder_ohne_Ziel_schlaegt_der_Export_fehl()
        {
            _Db.Sql("INSERT INTO taum VALUES (1, 1, CURRENT_DATE + TIME '09:15', 10, 2, 'WG1', 'B-1', 3, 19.99, 8.50, 2, NULL, 'L-1')");
            // Without a transfer path the export returns the error message at once.
            Assert.Equal("Fehler beim Tagesumsatz-Export!", new TagesumsatzExportierer().Exportiere(_Parameter, DatumsHelper.Jetzt()));

            _Option(5002, _Transfer);
            // With a transfer path but no FTP target it still fails, yet the written CSV stays in
            // the Tagesumsatz folder.
            Assert.Equal("Fehler beim Tagesumsatz-Export!", new TagesumsatzExportierer().Exportiere(_Parameter, DatumsHelper.Jetzt()));
            Assert.Single(Directory.GetFiles(Path.Combine(_Transfer, "Tagesumsatz"), "Umsatz_*.csv"));
        }

        [Fact]
        public void Hochgeladen_werden_nur_Dateien_der_Endung_und_danach_verschoben()
        {
            var ftp = _Db.Ziel(2, "TAUMEXP");
            Directory.CreateDirectory(_Transfer);
            File.WriteAllText(Path.Combine(_Transfer, "a.CSV"), "a");
            File.WriteAllText(Path.Combine(_Transfer, "b.txt"), "b");

            // The pattern matches "a.CSV" despite the case difference, while "b.txt" is left where
            // it is.
            var hochlader = new TagesumsatzVerzeichnisHochlader { DateiExtension = "*.csv" };
            hochlader.LadeVerzeichnisHoch(_Parameter, _Transfer);

            Assert.Equal(new[] { "a.CSV" }, Directory.GetFiles(ftp).Select(Path.GetFileName));
            Assert.Equal(new[] { "b.txt" }, Directory.GetFiles(_Transfer).Select(Path.GetFileName));
            // Sent files end up in a Gesendet folder created inside the uploaded directory.
            Assert.True(File.Exists(Path.Combine(_Transfer, "Gesendet", "a.CSV")));
        }
    }
}

/*
 * Drives the sales CSV export and the future prices export end to end. Each test seeds rows with
 * SQL, starts a task runner or exporter with the shared _Parameter, and reads back, line by line,
 * the file left in the folder returned by _Db.Ziel. The last two tests call the row builder and
 * the file writer directly. They pin down number formatting and quoting, and show that the target
 * file appears only when VerschiebeCsvExport is called.
 */
using System;
using System.IO;
using System.Linq;
using ElvoNex.Implementationen.Exporte;
using ElvoNex.Tests.Datenbank;
using GlobaleDefinitionen;
using Xunit;

namespace ElvoNex.Tests.Exporte
{
    /// <summary>
    /// The SEAK sales export and the future prices export through their task runners, against
    /// PostgreSQL and the FTP server.
    /// </summary>
    [Collection("Datenbank")]
    public class CsvExportTests : ExportTestBasis
    {

        public CsvExportTests(DatenbankFixture db)
            : base(db, "opti edem fili pers bkor arvk agru aaus")
        {
            // Option 5002 holds the transfer folder; the error test deletes every option row so
            // that both exporters fail.
            _Option(5002, _Transfer);
            // Branch key 10 maps to number 7 and staff key 3 to number 42; the expected rows
            // contain these numbers, not the keys.
            _Db.Sql("INSERT INTO fili (fili_mandant, fili_key_fili, fili_fili) VALUES (1, 10, 7); INSERT INTO pers (pers_mandant, pers_key_pers, pers_pers) VALUES (1, 3, 42)");
        }

        [Fact]
        public void Seak_Export_schreibt_eine_Zeile_je_Bon_und_Warengruppe_und_laedt_hoch()
        {
            var ftp = _Db.Ziel(1, "SEAKEXP");
            // Bookings 1 and 2 share receipt 4 of yesterday 10:30 and are summed into one row:
            // quantities -2 and -1 give 3,00 articles, 3 × 11.90 gross gives 35,70, and 3 × (10.00
            // − 5.00) net gives 15,00. Booking 3 lies nine days back.
            _Db.Sql("INSERT INTO bkor (bkor_nummer, bkor_mandant, bkor_buchart, bkor_bestandsart, bkor_budat, bkor_key_fili, bkor_warengrp, bkor_menge, bkor_ek_netto, bkor_vk_ist_netto, bkor_vk_ist_brutto, bkor_kasse, bkor_key_kast, bkor_bonnr, bkor_key_pers) VALUES "
                + "(1, 1, 9, 'B', CURRENT_DATE - 1 + TIME '10:30', 10, 'WG1', -2, 5.00, 10.00, 11.90, 2, 3, 4, 3), "
                + "(2, 1, 9, 'B', CURRENT_DATE - 1 + TIME '10:30', 10, 'WG1', -1, 5.00, 10.00, 11.90, 2, 3, 4, 3), "
                + "(3, 1, 9, 'B', CURRENT_DATE - 9, 10, 'WG1', -1, 5.00, 10.00, 11.90, 2, 3, 5, 3)");

            // The last run is set to yesterday, so booking 3 from nine days ago is left out and
            // only one data row follows the header.
            new SeakExportTaskAusfuehrer().FuehreAus(new Task { task_letzteausfuehrung = DateTime.Today.AddDays(-1) }, _Parameter);

            var zeilen = File.ReadAllLines(Directory.GetFiles(ftp, "SEAK_*.csv").Single());
            Assert.Equal(2, zeilen.Length);
            Assert.StartsWith("\"WWSDTM\";\"WWSUZ\";", zeilen[0]);
            Assert.Equal($"{DateTime.Today.AddDays(-1):yyyyMMdd};1030;7;\"WG1\";;;;\"7.2.3.4\";42;35,70;15,00;3,00", zeilen[1]);
        }

        [Fact]
        public void Zukunftspreise_werden_mit_dem_naechsten_Preis_als_Ende_exportiert()
        {
            var ftp = _Db.Ziel(1, "ZPREISEXP");
            _Db.Sql("INSERT INTO agru (agru_mandant, agru_key_agru) VALUES (1, 42); INSERT INTO aaus (aaus_mandant, aaus_key_agru, aaus_key_aaus) VALUES (1, 42, 1)");
            // Mandant 1 has prices starting in 5 and in 20 days and one 100 days back; neither the
            // past price nor the mandant 2 row may appear in the file.
            _Db.Sql("INSERT INTO arvk VALUES (1, 42, 1, 3, 10, CURRENT_DATE + 5, 29.95, 0, 0, 39.95), (1, 42, 1, 3, 10, CURRENT_DATE + 20, 19.95, 0, 14.95, 39.95), (1, 42, 1, 3, 10, CURRENT_DATE - 100, 49.95, 0, 0, 39.95), (2, 42, 1, 3, 10, CURRENT_DATE + 10, 9.95, 0, 0, 9.95)");

            new ZukunftPreiseTaskAusfuehrer().FuehreAus(new Task(), _Parameter);

            var ab = DateTime.Today.AddDays(5).ToString("yyyy-MM-dd HH:mm:ss");
            var bis = DateTime.Today.AddDays(20).ToString("yyyy-MM-dd HH:mm:ss");
            // Each future price ends where the next one starts, so the +5 row ends at +20 and the
            // last row has an empty end; the middle price field holds 14.95 or stays empty when it
            // is 0, and prices here use a decimal point.
            Assert.Equal(new[] { $"010000420103;7;29.95;;39.95;{ab};{bis};00004201", $"010000420103;7;19.95;14.95;39.95;{bis};;00004201" },
                File.ReadAllLines(Path.Combine(ftp, $"Z_PREISE{DateTime.Today:yyyyMMdd}.csv")));
        }
    
        [Fact]
        public void Ohne_Transferpfad_melden_beide_Exporte_ihren_Fehler()
        {
            // Without option rows the transfer folder is unknown, and each exporter returns its
            // error text rather than throwing.
            _Db.Sql("DELETE FROM opti");

            Assert.Equal("Fehler beim SEAK-Export!", new SeakExportierer().Exportiere(_Parameter, null));
            Assert.Equal("Fehler beim ZukunftPreise-Export!", new ZukunftPreiseExportierer().Exportiere(_Parameter, null));
        }

        [Fact]
        public void Csv_Werkzeuge_formatieren_Werte_und_verschieben_die_Datei_erst_am_Ende()
        {
            var zeile = new SeakExportSatzErsteller().ErstelleZeileAus(new ElvoNex.Implementationen.Exporte.Abbildungen.SeakExportCsv
            {
                BuchungsDatum = new DateTime(2026, 3, 1, 9, 5, 0), Krit1 = 7, Krit2 = "A\"B", BelegId = null, VerkaeuferNr = 3, Umsatz = 1234.5m, RohErtrag = -0.125m, ArtikelAnzahl = 2
            });
            // 09:05 becomes 0905, the quote inside A"B is doubled inside the quoted field, a null
            // BelegId gives an empty field, and -0.125 becomes -0,13, so midpoint values round
            // away from zero.
            Assert.Equal("20260301;0905;7;\"A\"\"B\";;;;;3;1234,50;-0,13;2,00", zeile);

            var datei = Path.Combine(_Transfer, "SEAK_test.csv");
            var schreiber = new SeakExportSchreiber();
            // Writing goes to a temporary file: the target must not exist until
            // VerschiebeCsvExport moves it there, and no .tmp file may remain afterwards.
            schreiber.BereiteCsvExportVor(datei);
            schreiber.SchreibeDateikopf();
            schreiber.SchreibeCsvZeile(new ElvoNex.Implementationen.Exporte.Abbildungen.SeakExport());
            Assert.False(File.Exists(datei));
            schreiber.VerschiebeCsvExport();
            // The header plus one line written for an empty record.
            Assert.Equal(2, File.ReadAllLines(datei).Length);
            Assert.Empty(Directory.GetFiles(_Transfer, "*.tmp"));
        }
    }
}

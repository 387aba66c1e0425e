/*
 * Runs whole exports through ExportDurchfuehrer against the test database and a local FTP server,
 * then reads the EDIFACT files it uploads. The constructor fills in one client, two branches, two
 * suppliers with their codes per export group, two articles with EANs, and a size. Each test adds
 * export definitions with _Export, bookings with _Buchung and sometimes stock or earlier log rows,
 * then checks file names, segments and the numbers written back to exlo. Separate tests cover the
 * due-date check, the number lookup per supplier and export group, and that a failing database
 * connection reaches the caller.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using ElvoNex.Datenzugriff;
using ElvoNex.Implementationen.Edifact;
using ElvoNex.Implementationen.Exporte;
using ElvoNex.Tests.Datenbank;
using GlobaleDefinitionen;
using Xunit;

namespace ElvoNex.Tests.Exporte
{
    /// <summary>
    /// The export run of the BRINENEX, TELVINIA and BTE reports through ExportDurchfuehrer, against
    /// PostgreSQL and the FTP server.
    /// </summary>
    [Collection("Datenbank")]
    public class BrinenexExportTests : ExportTestBasis
    {

        public BrinenexExportTests(DatenbankFixture db)
            : base(db, "opti edem exli exlo exzl eccl mans fili bkor aaus aean grps attr abes")
        {
            _Option(5002, _Transfer);
            // Client 1 with GLN 4300000000001 is the sender in every file name and in UNB.
            _Db.Sql("INSERT INTO mans VALUES (1, '4300000000001', 'EUR')");
            // Branch keys 10 and 11 map to the GLNs that appear in NAD+SF and NAD+ST of the
            // transfer reports.
            _Db.Sql("INSERT INTO fili (fili_mandant, fili_key_fili, fili_fili, fili_ilnummer) VALUES (1, 10, 7, '4300000000010'), (1, 11, 8, '4300000000011')");
            // Supplier keys 5 and 6 in the bookings map to GLNs ending in 001 and 002; GLN 001 is
            // listed for Brinenex, Telvinia and BTE, GLN 002 only for Brinenex.
            _Db.Sql("INSERT INTO exzl VALUES (1, '4000000000001', 'Brinenex', 5, true, NULL, NULL), (1, '4000000000002', 'Brinenex', 6, true, NULL, NULL), (1, '4000000000001', 'Telvinia', 5, true, NULL, NULL), (1, '4000000000001', 'BTE', 5, true, NULL, NULL)");
            // The codes 77 and 78 appear zero-padded as 00077 and 00078 in the BRINENEX and BTE
            // file names.
            _Db.Sql("INSERT INTO eccl VALUES ('4000000000001', '77', 'A'), ('4000000000002', '78', 'B')");
            _Db.Sql("INSERT INTO aaus (aaus_mandant, aaus_key_agru, aaus_key_aaus, aaus_lianr, aaus_farbe) VALUES (1, 100, 1, 'LIA-1', 'rot'), (1, 200, 1, 'LIB-1', 'blau')");
            // Article group 100 carries EAN 4001234567890 and group 200 carries EAN 4009876543210.
            _Db.Sql("INSERT INTO aean VALUES (1, 100, 1, 1, 5, '4001234567890', NULL), (1, 200, 1, 1, 6, '4009876543210', NULL)");
            _Db.Sql("INSERT INTO grps (grps_mandant, grps_gg, grps_pos_ref, grps_groesse) VALUES (1, 1, 1, '42')");
        }

        private void _Export(int key, string typ, string gruppe = "Brinenex")
        {
            _Db.Sql($"INSERT INTO exli VALUES ({key}, 1, '4000000000009-ZENTRALE-01', '{typ}', '{gruppe}', true, false, 1, '1900-01-01', 0, 0)");
        }

        private void _Buchung(int nummer, int buchart, int agru, int lief, int menge, string tag, int fili = 10, int? fili2 = null, string bestandsart = "B")
        {
            // tag is an SQL expression such as CURRENT_DATE - 1, so booking days move with the
            // date the test runs; the prices are the same for every booking.
            _Db.Sql($"INSERT INTO bkor (bkor_nummer, bkor_mandant, bkor_buchart, bkor_bestandsart, bkor_budat, bkor_key_fili, bkor_key_fili2, bkor_key_lief, bkor_key_agru, bkor_key_aaus, bkor_pos_ref, bkor_gg, bkor_menge, bkor_ek_netto, bkor_vk_soll_netto, bkor_vk_soll_brutto, bkor_vk_ist_netto, bkor_vk_ist_brutto, bkor_vk_auswert_netto, bkor_vk_auswert_brutto, bkor_referenz) VALUES ({nummer}, 1, {buchart}, '{bestandsart}', {tag}, {fili}, {(fili2.HasValue ? fili2.ToString() : "NULL")}, {lief}, {agru}, 1, 1, 1, {menge}, 10, 20, 23.80, 18.50, 22.02, 20, 23.80, 'B{nummer}')");
        }

        private static string[] _Zeilen(string ordner, string muster)
        {
            // Single makes the test fail unless exactly one file matches the pattern.
            return File.ReadAllLines(Directory.GetFiles(ordner, muster).Single());
        }

        [Fact]
        public void Verkaufsbericht_je_Hersteller_wird_geschrieben_hochgeladen_und_fortgesetzt()
        {
            _Export(1, "ECCSLSRPT");
            var ftp = _Db.Ziel(1, "ECCSLSRPT");
            // Negative quantities on buchart 9 and 16 appear as positive QTY+153 values, so -2 is
            // written as 2.
            _Buchung(1, 9, 100, 5, -2, "CURRENT_DATE - 1 + TIME '10:00'");
            _Buchung(2, 16, 200, 6, -1, "CURRENT_DATE - 1 + TIME '11:00'");

            Assert.Equal(string.Empty, new ExportDurchfuehrer().Erstelle(_Parameter));

            // Each supplier gets its own file, named from the client GLN, the eccl code, a running
            // file number and the type; supplier A gets file 1 and supplier B file 2.
            var zeilenA = _Zeilen(ftp, "4300000000001_00077_000001_SLSRPT_*.EDI");
            Assert.Contains("LIN+1+4+4001234567890:EN'", zeilenA);
            Assert.Contains("QTY+153:2:PCE'", zeilenA);
            Assert.Contains("NAD+SU+4000000000001::9'", zeilenA);
            var zeilenB = _Zeilen(ftp, "4300000000001_00078_000002_SLSRPT_*.EDI");
            Assert.Contains("QTY+153:1:PCE'", zeilenB);
            // After the run the log holds the last file number 2, the highest booking number 2,
            // and the last message number, which equals the last UNH reference in B's file.
            var exlo = new ExloImplementation().ErmittleExportStartwerte(_Parameter, "ECCSLSRPT", "Brinenex");
            Assert.Equal(2, exlo.exlo_dateinr);
            Assert.Equal(2, exlo.exlo_bkor_nummer_bis);
            Assert.Equal("UNH+2+SLSRPT:D:96A:UN:EAN004'", zeilenB.Last(x => x.StartsWith("UNH")));
            Assert.Equal(2, exlo.exlo_nachrichtennr);

            // A second run finds no new bookings and uploads no further file.
            Assert.Equal(string.Empty, new ExportDurchfuehrer().Erstelle(_Parameter));
            Assert.Equal(2, Directory.GetFiles(ftp).Length);
        }
    
        [Fact]
        public void Bestandsbericht_und_Umlagerungsbericht_werden_geschrieben()
        {
            _Export(1, "ECCINVRPT");
            _Export(2, "ECCINVURPT");
            var ftpBestand = _Db.Ziel(1, "ECCINVRPT");
            var ftpUmlagerung = _Db.Ziel(2, "ECCINVURPT");
            _Db.Sql("INSERT INTO abes VALUES (1, 100, 1, 1, 10, 4, 0, 0, NULL), (1, 200, 1, 1, 10, 7, 0, 0, NULL)");
            _Buchung(1, 1, 100, 5, 5, "CURRENT_DATE - 3");
            _Buchung(2, 9, 100, 5, -1, "CURRENT_DATE - 2");
            // Bookings 3, 4 and 6 are transfers, buchart 160 with bestandsart T, at branch 10 with
            // partner branch 11.
            _Buchung(3, 160, 100, 5, 2, "CURRENT_DATE - 1", 10, 11, "T");
            _Buchung(4, 160, 100, 5, -3, "CURRENT_DATE - 1", 10, 11, "T");
            _Buchung(5, 1, 200, 6, 7, "CURRENT_DATE - 3");
            _Buchung(6, 160, 200, 6, 5, "CURRENT_DATE - 1", 10, 11, "T");

            new ExportDurchfuehrer().Erstelle(_Parameter);

            var bestandB = _Zeilen(ftpBestand, "4300000000001_00078_000002_INVRPT_*.EDI");
            // Supplier B's stock report has one QTY line, 12 under qualifier 146, and its transfer
            // report one line, 5 under 156.
            Assert.Equal(new[] { "QTY+146:12:PCE'" }, bestandB.Where(x => x.StartsWith("QTY")));
            var umlagerungB = _Zeilen(ftpUmlagerung, "4300000000001_00078_000002_INVRPTU_*.EDI");
            Assert.Equal(new[] { "QTY+156:5:PCE'" }, umlagerungB.Where(x => x.StartsWith("QTY")));
            foreach (var (typ, zeilen) in new[] { ("ECCINVRPT", bestandB), ("ECCINVURPT", umlagerungB) })
            {
                var exlo = new ExloImplementation().HoleAlle(_Parameter).Single(x => x.exlo_exporttyp == typ && x.exlo_lieferant == "4000000000002");
                // The message number stored per type and supplier matches the last UNH reference
                // in that supplier's file.
                Assert.Equal(exlo.exlo_nachrichtennr.ToString(), zeilen.Last(x => x.StartsWith("UNH")).Split('+')[1]);
            }

            var bestand = _Zeilen(ftpBestand, "4300000000001_00077_000001_INVRPT_*.EDI");
            Assert.Contains("LIN+1+4+4001234567890:EN'", bestand);
            Assert.Contains("QTY+146:3:PCE'", bestand);
            var umlagerung = string.Join("\n", _Zeilen(ftpUmlagerung, "4300000000001_00077_000001_INVRPTU_*.EDI"));
            // The direction follows the sign: +2 at branch 10 with partner 11 is reported from the
            // GLN ending in 011 to the one ending in 010, while -3 goes from 010 to 011 with
            // quantity 3.
            Assert.Contains("NAD+SF+4300000000011::9'\nNAD+ST+4300000000010::9'\nLIN+1+4+4001234567890:EN'\nQTY+156:2:PCE'", umlagerung);
            Assert.Contains("NAD+SF+4300000000010::9'\nNAD+ST+4300000000011::9'\nLIN+1+4+4001234567890:EN'\nQTY+156:3:PCE'", umlagerung);
            // The transfer log records booking 6 as the highest booking number covered.
            Assert.Equal(6, new ExloImplementation().ErmittleExportStartwerte(_Parameter, "ECCINVURPT", "Brinenex").exlo_bkor_nummer_bis);
        }
    
        [Fact]
        public void Nummern_und_Buchungen_laufen_nach_dem_letzten_Exportlog_weiter()
        {
            _Export(1, "ECCSLSRPT");
            // With exli_tage_vervollstaendigen set, the bookings on the end day of the earlier
            // log, five days back, are exported below.
            _Db.Sql("UPDATE exli SET exli_tage_vervollstaendigen = true");
            var ftp = _Db.Ziel(1, "ECCSLSRPT");
            // An earlier log for this type, group and supplier, with file number 5 and message
            // number 9, covering CURRENT_DATE - 5.
            _Db.Sql("INSERT INTO exlo VALUES (1, 'ECCSLSRPT', 'Brinenex', '4000000000001', 5, '4000000000009', 9, 1, CURRENT_DATE - 5, CURRENT_DATE - 5, CURRENT_DATE - 5)");
            _Buchung(1, 9, 100, 5, -2, "CURRENT_DATE - 5");
            _Buchung(2, 9, 100, 5, -4, "CURRENT_DATE - 1");
            _Buchung(3, 9, 100, 5, -3, "CURRENT_DATE - 5");

            new ExportDurchfuehrer().Erstelle(_Parameter);

            // The file number continues from 5 to 6 and the message number from 9 to 10.
            var zeilen = _Zeilen(ftp, "4300000000001_00077_000006_SLSRPT_*.EDI");
            Assert.Contains("UNH+10+SLSRPT:D:96A:UN:EAN004'", zeilen);
            // Bookings 1 and 3 on the resent day come first in booking order, then booking 2 from
            // the newer day.
            Assert.Equal(new[] { "QTY+153:2:PCE'", "QTY+153:3:PCE'", "QTY+153:4:PCE'" }, zeilen.Where(x => x.StartsWith("QTY")));
        }

        [Fact]
        public void Ohne_eccl_oder_Teile_des_Typs_wird_protokolliert_und_die_anderen_laufen_weiter()
        {
            _Export(1, "ECCSLSRPT");
            _Export(2, "UNBEKANNT");
            _Export(3, "ECCINVURPT");
            var ftp = _Db.Ziel(1, "ECCSLSRPT");
            var ftpUmlagerung = _Db.Ziel(2, "ECCINVURPT");
            // Supplier 001 no longer has an eccl code, so none of its sales report files is
            // written.
            _Db.Sql("DELETE FROM eccl WHERE eccl_gln = '4000000000001'");
            _Buchung(1, 9, 100, 5, -2, "CURRENT_DATE - 1");
            _Buchung(2, 160, 200, 6, 2, "CURRENT_DATE - 1", 10, 11, "T");

            // The unknown type and the missing code do not make Erstelle return a message, and the
            // run goes on to the transfer report.
            Assert.Equal(string.Empty, new ExportDurchfuehrer().Erstelle(_Parameter));

            Assert.False(Directory.Exists(Path.Combine(_Transfer, "Brinenex", "ECCSLSRPT")));
            // No log entry exists for the skipped sales report, so the start values keep file
            // number 0.
            Assert.Equal(0, new ExloImplementation().ErmittleExportStartwerte(_Parameter, "ECCSLSRPT", "Brinenex").exlo_dateinr);
            Assert.False(Directory.Exists(ftp));
            // Supplier 002 still gets its transfer file, numbered 000001.
            Assert.Single(Directory.GetFiles(ftpUmlagerung, "4300000000001_00078_000001_INVRPTU_*.EDI"));
        }

        [Fact]
        public void Faelligkeit_folgt_Frequenz_Uhrzeit_Tag_und_Zeitraum()
        {
            var pruefer = new AusfuehrungsPruefer();
            // 14 December 2026 is a Monday; the clock is set to 08:00.
            var montag = new DateTime(2026, 12, 14, 8, 0, 0);
            var alt = DatumsHelper.Jetzt;
            DatumsHelper.Jetzt = () => montag;
            try
            {
                Exli Export(byte frequenz, int stunde, byte tag = 0, short zeitraum = 0) => new Exli { exli_frequenz = frequenz, exli_uhrzeit = new DateTime(1900, 1, 1, stunde, 0, 0), exli_tag = tag, exli_zeitraum = zeitraum };
                // A definition that never ran is due even before its time of 23:00.
                Assert.True(pruefer.SollExportErstelltWerden(Export(1, 23), DateTime.MinValue, 0));
                // With frequency 1 and a last run yesterday, the export is due once 07:00 has
                // passed, not at 09:00, and a run one hour ago blocks it.
                Assert.True(pruefer.SollExportErstelltWerden(Export(1, 7), montag.AddDays(-1), 3));
                Assert.False(pruefer.SollExportErstelltWerden(Export(1, 9), montag.AddDays(-1), 3));
                Assert.False(pruefer.SollExportErstelltWerden(Export(1, 7), montag.AddHours(-1), 3));
                // With zeitraum 7, a last run six days ago is too recent.
                Assert.False(pruefer.SollExportErstelltWerden(Export(1, 7, zeitraum: 7), montag.AddDays(-6), 3));
                // With frequency 2, tag 1 is due on this Monday and tag 2 is not.
                Assert.True(pruefer.SollExportErstelltWerden(Export(2, 7, 1), montag.AddDays(-7), 3));
                Assert.False(pruefer.SollExportErstelltWerden(Export(2, 7, 2), montag.AddDays(-7), 3));
                // With frequency 3, tag 14 is due on the 14th and tag 15 is not.
                Assert.True(pruefer.SollExportErstelltWerden(Export(3, 7, 14), montag.AddDays(-30), 3));
                Assert.False(pruefer.SollExportErstelltWerden(Export(3, 7, 15), montag.AddDays(-30), 3));
            }
            finally
            {
                // The clock delegate is static, so it is restored for other tests.
                DatumsHelper.Jetzt = alt;
            }
        }
    
        [Fact]
        public void Telvinia_Verkaufs_und_Bestandsbericht_werden_an_den_Lieferanten_geschrieben()
        {
            _Export(1, "DCCSLSRPT", "Telvinia");
            _Export(2, "DCCINVRPT", "Telvinia");
            var ftpVerkauf = _Db.Ziel(1, "DCCSLSRPT");
            var ftpBestand = _Db.Ziel(2, "DCCINVRPT");
            _Db.Sql("INSERT INTO abes VALUES (1, 100, 1, 1, 10, 4, 0, 0, NULL)");
            _Buchung(1, 1, 100, 5, 5, "CURRENT_DATE - 2");
            _Buchung(2, 9, 100, 5, -2, "CURRENT_DATE - 1");

            new ExportDurchfuehrer().Erstelle(_Parameter);

            // Telvinia file names carry the full supplier GLN instead of an eccl code, and UNB
            // addresses that supplier.
            var verkauf = _Zeilen(ftpVerkauf, "4300000000001_4000000000001_000001_SLSRPT_*.EDI");
            Assert.StartsWith("UNB+UNOA:3+4300000000001:14+4000000000001:14+", verkauf[1]);
            Assert.Contains(verkauf, x => x.StartsWith("UNH+") && x.Contains("EAN007"));
            // The article number LIA-1 and the colour rot come from the aaus row of group 100.
            Assert.Contains("PIA+5+LIA-1:SA::91'", verkauf);
            Assert.Contains("IMD+C+35+rot::91'", verkauf);
            Assert.Contains("QTY+153:2:PCE'", verkauf);
            var bestand = _Zeilen(ftpBestand, "4300000000001_4000000000001_000001_INVRPT_*.EDI");
            // Telvinia's stock report uses qualifier 145, where BRINENEX uses 146.
            Assert.Contains("QTY+145:3:PCE'", bestand);
        }

        [Fact]
        public void Bte_Berichte_werden_wie_Brinenex_unter_eigenem_Namen_und_Ziel_geschrieben()
        {
            _Export(1, "BTESLSRPT", "BTE");
            _Export(2, "BTEINVRPT", "BTE");
            _Export(3, "BTEINVURPT", "BTE");
            var ftpVerkauf = _Db.Ziel(1, "BTESLSRPT");
            var ftpBestand = _Db.Ziel(2, "BTEINVRPT");
            var ftpUmlagerung = _Db.Ziel(3, "BTEINVURPT");
            _Db.Sql("INSERT INTO abes VALUES (1, 100, 1, 1, 10, 4, 0, 0, NULL)");
            _Buchung(1, 1, 100, 5, 5, "CURRENT_DATE - 2");
            _Buchung(2, 9, 100, 5, -2, "CURRENT_DATE - 1");
            _Buchung(3, 160, 100, 5, 1, "CURRENT_DATE - 1", 10, 11, "T");

            new ExportDurchfuehrer().Erstelle(_Parameter);

            // The contents match BRINENEX, with a BTE_ prefix on the file names and upload to the
            // BTE exli targets.
            Assert.Contains("QTY+153:2:PCE'", _Zeilen(ftpVerkauf, "BTE_4300000000001_00077_000001_SLSRPT_*.EDI"));
            Assert.Contains("QTY+146:4:PCE'", _Zeilen(ftpBestand, "BTE_4300000000001_00077_000001_INVRPT_*.EDI"));
            Assert.Contains("QTY+156:1:PCE'", _Zeilen(ftpUmlagerung, "BTE_4300000000001_00077_000001_INVRPTU_*.EDI"));
        }

        [Fact]
        public void Nummern_je_Lieferant_kommen_aus_dem_Log_seiner_Exportgruppe()
        {
            _Db.Sql("INSERT INTO exlo VALUES (1, 'ECCSLSRPT', 'Brinenex', '4000000000001', 5, '4000000000009', 9, 1, CURRENT_DATE, CURRENT_DATE, CURRENT_DATE), (1, 'DCCSLSRPT', 'Telvinia', '4000000000001', 2, '4000000000009', 4, 1, CURRENT_DATE, CURRENT_DATE, CURRENT_DATE)");
            var ermittler = new ExportNummernErmittlerBasis(new ExloImplementation());

            // The next file number is the logged one plus one per group, 5 to 6 for Brinenex and 2
            // to 3 for Telvinia; the last message number is returned as logged, 4.
            Assert.Equal(6, ermittler.ErmittleNaechsteDateiNrFuerGln(_Parameter, "4000000000001", "Brinenex"));
            Assert.Equal(3, ermittler.ErmittleNaechsteDateiNrFuerGln(_Parameter, "4000000000001", "Telvinia"));
            Assert.Equal(4, ermittler.ErmittleLetzteNachrichtenNrFuerGln(_Parameter, "4000000000001", "Telvinia"));
        }

        /// <summary>
        /// A database that cannot be reached.
        /// </summary>
        private class AusgefalleneDatenbank : IDbZugriff
        {
            public int CommandTimeout => 30;
            /// <summary>
            /// Every connection attempt throws, while parameter creation still works through
            /// DbZugriffSql, so the failure only comes when a connection is opened.
            /// </summary>
            public DbConnection ErzeugeVerbindung() => throw new InvalidOperationException("Datenbank nicht erreichbar");
            public DbParameter ErzeugeParameter(string name, object wert) => new DbZugriffSql().ErzeugeParameter(name, wert);
            public void SetzeCommandTimeout(int sekunden) { }
        }

        [Fact]
        public void Datenbankfehler_beim_Lesen_der_Berichtsdaten_erreicht_den_Aufrufer()
        {
            var ermittler = new ExportAuswertungsdatenErmittler(new global::Implementationen.ExportAuswertungsdatenImplementation(
                new ExportAuswertungsdatenMapper(new AusgefalleneDatenbank(), new SlsRptExportdatenFilterErsteller(), new ExportFabrik())));
            var export = new Exli { exli_exporttyp = "ECCSLSRPT", exli_exportgruppe = "Brinenex" };

            // Both the sales and the inventory data queries pass the connection exception through
            // with its type unchanged.
            Assert.Throws<InvalidOperationException>(() => ermittler.ErmittleSalesReportDatenFuer(_Parameter, new List<Filterkriterium>(), export, new Exlo()));
            Assert.Throws<InvalidOperationException>(() => ermittler.ErmittleInventoryReportDatenFuer(_Parameter, new List<Filterkriterium>(), export));
        }
    }
}

/*
 * Checks the panel reports produced by ExportDurchfuehrer. Bookings seeded through _Buchung are
 * written as one semicolon CSV, packed into a zip named after the mandant ILN in mans, placed in
 * the folder from _Db.Ziel and logged in exlo. The sales report test runs the export twice to show
 * that the second archive carries the next sequence number and holds only bookings after the
 * logged last number. Option 5151 is read back to see whether a full export was marked done, and
 * option 5150 bounds the first stock report; the last test pins down the converter's mapping of
 * booking types directly.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using ElvoNex.Implementationen.Exporte;
using ElvoNex.Tests.Datenbank;
using GlobaleDefinitionen;
using Xunit;

namespace ElvoNex.Tests.Exporte
{
    /// <summary>
    /// The Dalrivex panel reports of the export run, against PostgreSQL and the FTP server.
    /// </summary>
    [Collection("Datenbank")]
    public class DalrivexPanelExportTests : ExportTestBasis
    {

        public DalrivexPanelExportTests(DatenbankFixture db)
            : base(db, "opti edem exli exlo mans fili bkor aaus aean grps attr abes agru lief furn mwst")
        {
            _Option(5002, _Transfer);
            // Option 5150 is the date up to which the first stock report runs; see the ANWRINVRPT
            // test.
            _Option(5150, "01.01.2020");
            // The mandant ILN is the prefix of every archive name; the second test deletes this
            // row to make writing fail.
            _Db.Sql("INSERT INTO mans VALUES (1, '4300000000001', 'EUR')");
            // Branch key 11 with its ILN is the receiving branch of the transfer booking.
            _Db.Sql("INSERT INTO fili (fili_mandant, fili_key_fili, fili_fili, fili_ilnummer, fili_kurz, fili_land) VALUES (1, 10, 7, '4300000000010', 'Mitte', 'D'), (1, 11, 8, '4300000000011', 'Nord', 'D')");
            _Db.Sql("INSERT INTO agru (agru_mandant, agru_key_agru, agru_anr, agru_bez, agru_gg, agru_key_mwkz) VALUES (1, 100, 'A-100', 'Jacke', 'GG1', 1)");
            _Db.Sql("INSERT INTO aaus (aaus_mandant, aaus_key_agru, aaus_key_aaus, aaus_lianr, aaus_farbe) VALUES (1, 100, 1, 'LIA-1', 'rot')");
            _Db.Sql("INSERT INTO aean VALUES (1, 100, 1, 1, 5, '4001234567890', NULL)");
            _Db.Sql("INSERT INTO grps (grps_mandant, grps_gg, grps_pos_ref, grps_groesse) VALUES (1, 1, 1, '42')");
            _Db.Sql("INSERT INTO lief (lief_mandant, lief_key_lief, lief_lief, lief_kurz, lief_ilnummer) VALUES (1, 5, 500, 'Hersteller', '4000000000001')");
            // The booking with article key 900 and position 255 is reported with this name and
            // with 900 as article number.
            _Db.Sql("INSERT INTO furn VALUES (1, 900, 'Bügel', 1)");
            _Db.Sql("INSERT INTO mwst VALUES (1, 1, 'D', '2020-01-01', 19)");
        }

        private void _Buchung(int nummer, int buchart, string bestandsart, int agru, int menge, string tag, int? fili2 = null, int posRef = 1)
        {
            // Every booking is in branch key 10, for supplier key 5 and variant 1, with fixed
            // prices. The receipt number equals the booking number, tag is pasted in as raw SQL,
            // and fili2 becomes NULL when not given.
            _Db.Sql($"INSERT INTO bkor (bkor_nummer, bkor_mandant, bkor_buchart, bkor_bestandsart, bkor_budat, bkor_key_fili, bkor_key_fili2, bkor_key_lief, bkor_key_agru, bkor_key_aaus, bkor_pos_ref, bkor_gg, bkor_menge, bkor_ek_netto, bkor_ek_brutto, bkor_vk_soll_charge_brutto, bkor_vk_akt_brutto, bkor_vk_ist_brutto, bkor_vk_auswert_brutto, bkor_kasse, bkor_key_kast, bkor_bonnr) VALUES ({nummer}, 1, {buchart}, '{bestandsart}', {tag}, 10, {(fili2.HasValue ? fili2.ToString() : "NULL")}, 5, {agru}, 1, {posRef}, 1, {menge}, 10, 11.90, 29.95, 24.95, 24.95, 29.95, 2, 3, {nummer})");
        }

        private static string[] _Csv(string ordner, string muster = "*.zip")
        {
            // Single requires exactly one matching archive holding exactly one entry.
            using (var zip = ZipFile.OpenRead(Directory.GetFiles(ordner, muster).Single()))
            using (var leser = new StreamReader(zip.Entries.Single().Open()))
            {
                // Splits on LF, drops empty entries and trims CR, so the line count is the same
                // for LF or CRLF endings and a trailing newline adds no line.
                return leser.ReadToEnd().Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(x => x.TrimEnd('\r')).ToArray();
            }
        }

        [Fact]
        public void Verkaufsbericht_wird_als_Csv_gepackt_hochgeladen_und_protokolliert()
        {
            _Db.Sql("INSERT INTO exli VALUES (1, 1, '4000000000009', 'ANWRSLSRPT', 'DalrivexPanel', true, false, 1, '1900-01-01', 0, 0)");
            var ftp = _Db.Ziel(1, "ANWRSLSRPT");
            _Buchung(1, 9, "B", 100, -2, "CURRENT_DATE - 1 + TIME '10:00'");
            _Buchung(2, 4, "F", 900, 5, "CURRENT_DATE - 1 + TIME '11:00'", posRef: 255);
            // A sale of 2 yesterday, a type 4 booking for key 900 at position 255, and a type 160
            // booking from branch key 10 to key 11.
            _Buchung(3, 160, "T", 100, 1, "CURRENT_DATE - 1 + TIME '12:00'", 11);

            new ExportDurchfuehrer().Erstelle(_Parameter);

            // The archive name is the mandant ILN, the six-digit sequence 000001, then date and
            // time digits.
            Assert.Matches(@"^4300000000001_000001_\d{8}_\d{6}\.zip$", Path.GetFileName(Directory.GetFiles(ftp).Single()));
            var zeilen = _Csv(ftp);
            Assert.Equal(4, zeilen.Length);
            Assert.StartsWith("Identnummer;Artikelnummer;", zeilen[0]);
            Assert.StartsWith("\"00010001\";\"A-100\";\"LIA-1\";\"Jacke\";", zeilen[1]);
            // The quantity is written with three decimals and a point, the 19 percent rate from
            // mwst as 19.00, and then the ILNs of the branch and the supplier.
            Assert.Contains(";-2.000;19.00;0;\"4300000000010\";\"4000000000001\";", zeilen[1]);
            Assert.Contains(";1;1;\"42\";0;\"7.2.3.1\";", zeilen[1]);
            Assert.StartsWith("\"\";\"900\";\"\";\"Bügel\";", zeilen[2]);
            // Process codes 6 and 7 match the converter test: an empty ident with position 255
            // gives 6, and type 160 gives 7.
            Assert.Contains(";6;2;", zeilen[2]);
            Assert.Contains(";7;3;", zeilen[3]);
            // The transfer row ends with the ILN of the receiving branch key 11.
            Assert.EndsWith(";\"4300000000011\";\"\"", zeilen[3]);
            var exlo = new ElvoNex.Implementationen.Edifact.ExloImplementation().ErmittleExportStartwerte(_Parameter, "ANWRSLSRPT", "DalrivexPanel");
            // exlo records 3, the highest exported booking number, as the end of this run.
            Assert.Equal(3, exlo.exlo_bkor_nummer_bis);
            // Option 5151 is set to 1 after the complete export.
            Assert.Equal("1", new global::Implementationen.OptiImplementation().HoleStringWert(_Parameter, 5151));

            _Buchung(4, 9, "B", 100, -1, "CURRENT_DATE + TIME '08:00'");
            // The logged send date is moved back a day before the second run, which then writes
            // sequence 000002 holding only the header and booking 4.
            _Db.Sql("UPDATE exlo SET exlo_sendedatum = CURRENT_DATE - 1");
            new ExportDurchfuehrer().Erstelle(_Parameter);

            var neu = Directory.GetFiles(ftp, "4300000000001_000002_*.zip").Single();
            Assert.Equal(2, _Csv(Path.GetDirectoryName(neu), Path.GetFileName(neu)).Length);
        }

        [Fact]
        public void Vollstaendiger_Export_gilt_erst_nach_fehlerfreiem_Schreiben_als_erledigt()
        {
            _Db.Sql("INSERT INTO exli VALUES (1, 1, '4000000000009', 'ANWRSLSRPT', 'DalrivexPanel', true, false, 1, '1900-01-01', 0, 0)");
            // Without the mans row, writing fails and option 5151 must stay unset.
            _Db.Sql("DELETE FROM mans");
            _Buchung(1, 9, "B", 100, -2, "CURRENT_DATE - 1 + TIME '10:00'");

            new ExportDurchfuehrer().Erstelle(_Parameter);

            Assert.Null(new global::Implementationen.OptiImplementation().HoleStringWert(_Parameter, 5151));
        }

        [Fact]
        public void Erster_Bestandsbericht_reicht_bis_zum_Datum_der_Option_5150()
        {
            _Db.Sql("INSERT INTO exli VALUES (1, 1, '4000000000009', 'ANWRINVRPT', 'DalrivexPanel', true, false, 1, '1900-01-01', 0, 0)");
            var ftp = _Db.Ziel(1, "ANWRINVRPT");
            // A receipt of 5 dated before the option 5150 date and a sale of 1 yesterday.
            _Buchung(1, 4, "B", 100, 5, "'2019-06-01'");
            _Buchung(2, 9, "B", 100, -1, "CURRENT_DATE - 1");

            new ExportDurchfuehrer().Erstelle(_Parameter);

            var zeilen = _Csv(ftp);
            Assert.Equal(2, zeilen.Length);
            // Only the 5 from the old receipt is counted, and the row carries the option 5150
            // date, so the first stock report stops there and leaves yesterday's sale out.
            Assert.Contains(";5.000;19.00;", zeilen[1]);
            Assert.Contains(";01.01.2020 00:00:00;", zeilen[1]);
        }

        [Fact]
        public void Wandler_ordnet_Buchungsarten_Vorgaenge_zu_und_bildet_die_Bonnummer()
        {
            var wandler = new ElvoNex.Implementationen.Exporte.Implementationen.DalrivexPanel.DalrivexPanelExportWandler();
            // A local helper with defaults: branch 7, register 2, register start 3, receipt 9.
            DalrivexPanelArtikelCsv Wandle(byte buchart, string ident = "00010001", byte posRef = 1, byte kasse = 2, int bon = 9) =>
                wandler.Wandle(new DalrivexPanelDaten { BkorBuchart = buchart, Identnummer = ident, PosRef = posRef, Filiale = 7, Kasse = kasse, Kassenstart = 3, BonNummer = bon });

            // Types 9 and 16 give 1, 4 gives 2, 5 gives 3, 6 gives 4, 2 gives 5, 160 gives 7 and
            // the unmapped 50 gives 0; an empty ident with position 255 turns type 9 into 6.
            Assert.Equal(new byte[] { 1, 1, 2, 3, 4, 5, 7, 0, 6 },
                new[] { Wandle(9), Wandle(16), Wandle(4), Wandle(5), Wandle(6), Wandle(2), Wandle(160), Wandle(50), Wandle(9, "", 255) }.Select(x => x.Vorgang));
            // The receipt number joins branch, register, register start and receipt with dots; a
            // zero register or zero receipt leaves it empty.
            Assert.Equal("7.2.3.9", Wandle(9).BonNummer);
            Assert.Equal(string.Empty, Wandle(9, kasse: 0).BonNummer);
            Assert.Equal(string.Empty, Wandle(9, bon: 0).BonNummer);
        }
    }
}

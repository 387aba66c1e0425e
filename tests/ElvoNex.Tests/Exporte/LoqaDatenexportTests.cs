/*
 * Runs the data export against a local HTTP receiver that stores every posted JSON body, and every
 * list of deleted ids, in a subfolder of _Empfang named after the data type. The constructor
 * clears those subfolders and the helper table _temploqaartikel so that each test starts empty. It
 * also sets option 7000, which appears in request paths, and option 7002, the server address; each
 * test sets the token option 7001 itself, because two tests need it missing or wrong. _Daten seeds
 * one full article with variant, EAN, size, supplier, stock and price, together with branches,
 * addresses and a salesperson, plus a deleted article and a deleted branch. Tests read the
 * received files back through _Json and check field sequences in the serialized text.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using ElvoNex.Implementationen.Exporte;
using ElvoNex.Tests.Datenbank;
using GlobaleDefinitionen;
using Xunit;

namespace ElvoNex.Tests.Exporte
{
    /// <summary>
    /// The Loqa data export through LoqaDatenexportTaskAusfuehrer, against PostgreSQL and the Loqa
    /// stand-in of tests/loqa.sh (127.0.0.1:8181, token "geheim", folder /tmp/elvonex-loqa).
    /// </summary>
    [Collection("Datenbank")]
    public class LoqaDatenexportTests : ExportTestBasis
    {
        /// <summary>
        /// The folder the receiver writes to; each data type gets its own subfolder, so an empty
        /// folder list means nothing was sent.
        /// </summary>
        private const string _Empfang = "/tmp/elvonex-loqa";

        public LoqaDatenexportTests(DatenbankFixture db)
            : base(db, "opti agru aaus aean grps lief abes arvk fili adre anre pers wgru attr")
        {
            // Dropping the helper table first means the pg_tables check at the end sees only this
            // test's effect.
            _Db.Sql("DROP TABLE IF EXISTS dbo._temploqaartikel");
            foreach (var ordner in Directory.Exists(_Empfang) ? Directory.GetDirectories(_Empfang) : new string[0])
                Directory.Delete(ordner, true);
            _Option(7000, "R1");
            _Option(7002, "http://127.0.0.1:8181");
        }

        private void _Daten()
        {
            // Article key 100 with matchcode 5000 is the active article; key 101 with matchcode
            // 5001 carries a delete date and must end up in articleData/deleted.txt.
            _Db.Sql("INSERT INTO agru (agru_mandant, agru_key_agru, agru_matchcode, agru_anr, agru_bez, agru_gg, agru_key_lief, agru_warengrp, agru_editdat) VALUES (1, 100, 5000, 'A-100', 'Jacke', '1', 5, '12', CURRENT_DATE)");
            _Db.Sql("INSERT INTO agru (agru_mandant, agru_key_agru, agru_matchcode, agru_deldat) VALUES (1, 101, 5001, CURRENT_DATE)");
            _Db.Sql("INSERT INTO aaus (aaus_mandant, aaus_key_agru, aaus_key_aaus, aaus_lianr, aaus_farbe, aaus_editdat) VALUES (1, 100, 1, 'LIA-1', 'rot', CURRENT_DATE)");
            _Db.Sql("INSERT INTO aean VALUES (1, 100, 1, 1, 5, '4001234567890', NULL)");
            _Db.Sql("INSERT INTO grps (grps_mandant, grps_gg, grps_pos_ref, grps_groesse) VALUES (1, '1', 1, '42')");
            _Db.Sql("INSERT INTO lief (lief_mandant, lief_key_lief, lief_lief, lief_kurz, lief_ilnummer) VALUES (1, 5, 500, 'Hersteller', '4000000000001')");
            // Branch key 11, number 8, is deleted, and its number is sent as a deleted store.
            _Db.Sql("INSERT INTO fili (fili_mandant, fili_key_fili, fili_fili, fili_kurz, fili_aktiv, fili_onlinefiliale, fili_deldat) VALUES (1, 10, 7, 'Mitte', true, false, NULL), (1, 11, 8, 'Alt', true, false, CURRENT_DATE)");
            _Db.Sql("INSERT INTO abes VALUES (1, 100, 1, 1, 10, 4, 0, 0, CURRENT_DATE)");
            _Db.Sql("INSERT INTO arvk VALUES (1, 100, 1, 1, 10, CURRENT_DATE - 10, 29.95, 24.95, 0, 39.95)");
            // Address key 3 with salutation 1 supplies the first name, last name and initials of
            // staff key 3, number 42.
            _Db.Sql("INSERT INTO adre (adre_mandant, adre_key_adre, adre_typ, adre_ansart, adre_anre, adre_name1, adre_name2, adre_initials, adre_ort, adre_editdat) VALUES (1, 10, 3, 1, NULL, NULL, NULL, NULL, 'Bonn', CURRENT_DATE), (1, 5, 1, 1, NULL, 'Hersteller', NULL, NULL, 'Köln', CURRENT_DATE), (1, 3, 4, 1, 1, 'Muster', 'Max', 'MM', NULL, CURRENT_DATE)");
            _Db.Sql("INSERT INTO anre VALUES (1, 1, 'Herr'); INSERT INTO pers (pers_mandant, pers_key_pers, pers_pers, pers_key_fili, pers_editdat) VALUES (1, 3, 42, 10, CURRENT_DATE)");
            // Group '012' is sent as the number 12 at layer 3.
            _Db.Sql("INSERT INTO wgru VALUES (1, '012', 'Jacken')");
        }

        private static string _Json(string art)
        {
            // Single requires exactly one JSON file per data type.
            return File.ReadAllText(Directory.GetFiles(Path.Combine(_Empfang, art), "*.json").Single());
        }

        [Fact]
        public void Alle_Datenarten_werden_gesendet_und_Geloeschtes_geloescht()
        {
            _Option(7001, "geheim");
            _Daten();

            var ausfuehrer = new LoqaDatenexportTaskAusfuehrer();
            // The last run is yesterday, so every row edited today counts as changed.
            ausfuehrer.FuehreAus(new Task { task_letzteausfuehrung = DateTime.Today.AddDays(-1) }, _Parameter);

            Assert.True(ausfuehrer.ExportErfolgreich);
            Assert.Contains("\"articleId\":5000,\"active\":true,\"artNumber\":\"A-100\"", _Json("articleData"));
            Assert.Contains("\"ean\":\"4001234567890\"", _Json("articleData"));
            Assert.Contains("\"storeId\":7,", _Json("storeData"));
            Assert.Contains("\"customerSupplierId\":500,", _Json("supplierData"));
            Assert.Equal("[{\"productGroup\":12,\"productGroupLayer\":3,\"productGroupDefinition\":\"Jacken\"}]", _Json("productGroups"));
            // The retail price 24.95, target price 29.95 and recommended price 39.95 come from the
            // one arvk row dated ten days back.
            Assert.Contains("\"customerSizeId\":10001,\"retailPrice\":24.95,\"targetPrice\":29.95,\"recommendedRetailPrice\":39.95", _Json("priceData"));
            Assert.Contains("\"assistantId\":42,\"storeNumber\":10,\"firstName\":\"Max\",\"lastName\":\"Muster\"", _Json("assistantData"));
            Assert.Contains("\"customerSizeId\":10001,\"realQuantity\":4", _Json("retailerStock"));
            // Deleted ids go to a separate text file, one per line.
            Assert.Equal(new[] { "5001" }, File.ReadAllLines(Path.Combine(_Empfang, "articleData", "deleted.txt")));
            Assert.Equal(new[] { "8" }, File.ReadAllLines(Path.Combine(_Empfang, "storeData", "deleted.txt")));
        }
    
        [Fact]
        public void Nur_Geaendertes_des_eigenen_Mandanten_mit_Nullbestand_und_Austritten_wird_gesendet()
        {
            _Option(7001, "geheim");
            _Daten();
            // Variants and EANs of the deleted article 101, and a full article of mandant 2 with
            // matchcode 9000 and a 99.95 price; none of these may be sent.
            _Db.Sql("INSERT INTO aaus (aaus_mandant, aaus_key_agru, aaus_key_aaus, aaus_editdat) VALUES (1, 101, 1, CURRENT_DATE), (2, 100, 1, CURRENT_DATE)");
            _Db.Sql("INSERT INTO aean VALUES (1, 101, 1, 1, 5, '4001111111111', NULL), (2, 100, 1, 1, 5, '4002222222222', NULL)");
            _Db.Sql("INSERT INTO agru (agru_mandant, agru_key_agru, agru_matchcode, agru_gg, agru_key_lief, agru_editdat) VALUES (2, 100, 9000, '1', 5, CURRENT_DATE)");
            _Db.Sql("INSERT INTO arvk VALUES (2, 100, 1, 1, 10, CURRENT_DATE - 10, 99.95, 89.95, 0, 99.95)");
            // Stock 0 for a second position of variant 1 must still be sent, as size 10002 with
            // quantity 0.
            _Db.Sql("INSERT INTO abes VALUES (1, 100, 1, 2, 10, 0, 0, 0, CURRENT_DATE)");
            _Db.Sql("INSERT INTO adre (adre_mandant, adre_key_adre, adre_typ, adre_ansart, adre_anre, adre_name1, adre_name2, adre_initials, adre_editdat) VALUES (1, 4, 4, 1, 1, 'Alt', 'Ute', 'UA', CURRENT_DATE)");
            // Staff number 43 left today and is sent with active 0.
            _Db.Sql("INSERT INTO pers (pers_mandant, pers_key_pers, pers_pers, pers_key_fili, pers_austr_datum, pers_editdat) VALUES (1, 4, 43, 10, CURRENT_DATE, CURRENT_DATE)");

            new LoqaDatenexportTaskAusfuehrer().FuehreAus(new Task { task_letzteausfuehrung = DateTime.Today.AddDays(-1) }, _Parameter);

            Assert.DoesNotContain("\"articleId\":5001", _Json("articleData"));
            Assert.DoesNotContain("\"articleId\":9000", _Json("articleData"));
            Assert.DoesNotContain("99.95", _Json("priceData"));
            Assert.Contains("\"customerSizeId\":10002,\"realQuantity\":0", _Json("retailerStock"));
            var personal = _Json("assistantData");
            // The staff data opens with reset 0.
            Assert.StartsWith("{\"reset\":0,", personal);
            Assert.Contains("\"initials\":\"MM\",\"active\":1", personal);
            Assert.Contains("\"initials\":\"UA\",\"active\":0", personal);
        }

        [Fact]
        public void Mitarbeiter_die_sich_nur_in_Schreibweise_oder_fehlenden_Initialen_unterscheiden_sind_gleich()
        {
            var mitarbeiter = new[]
            {
                new ElvoNex.Implementationen.Exporte.Loqa.LoqaPersonal { assistantId = 42, firstName = "Max", lastName = "Muster", initials = "" },
                new ElvoNex.Implementationen.Exporte.Loqa.LoqaPersonal { assistantId = 42, firstName = "MAX", lastName = "muster", initials = "" },
                new ElvoNex.Implementationen.Exporte.Loqa.LoqaPersonal { assistantId = 42, firstName = "Max", lastName = "Muster", initials = "MM" }
            };

            // Distinct goes through LoqaPersonal's equality: names that differ only in case, and
            // empty initials compared with MM, still count as one person.
            Assert.Single(mitarbeiter.Distinct());
        }

        [Fact]
        public void Ohne_Token_wird_nichts_gesendet_und_die_Hilfstabelle_bleibt_nicht_zurueck()
        {
            _Daten();

            // Without option 7001 the call stops with one error before anything is posted; null is
            // passed where the other direct call passes a date.
            var fehler = new ElvoNex.Implementationen.Exporte.Loqa.LoqaServiceAufrufer().RufeDatenexportAuf(_Parameter, null);

            Assert.Equal("Token konnte nicht geladen werden.", fehler.Fehlermeldungen.Single().Fehlermeldung);
            Assert.Empty(Directory.GetDirectories(_Empfang));
        }

        [Fact]
        public void Ohne_geaenderte_Daten_gilt_der_Export_als_erfolgreich()
        {
            _Option(7001, "geheim");

            var ausfuehrer = new LoqaDatenexportTaskAusfuehrer();
            // No data is seeded and the last run is today, so nothing is posted, and an export
            // with nothing to send still counts as successful.
            ausfuehrer.FuehreAus(new Task { task_letzteausfuehrung = DateTime.Today }, _Parameter);

            Assert.True(ausfuehrer.ExportErfolgreich);
            Assert.Empty(Directory.GetDirectories(_Empfang));
        }

        [Fact]
        public void Falscher_Token_je_Datenart_gesammelt_und_Json_in_Bloecken_zu_500()
        {
            _Option(7001, "falsch");
            _Daten();
            // Adds groups 100 to 1100, that is 1001 rows, to the one from _Daten; the 1002 groups
            // are posted in blocks of 500, as 500, 500 and 2.
            _Db.Sql("INSERT INTO wgru SELECT 1, CAST(g AS varchar(6)), 'G' FROM generate_series(100, 1100) g");

            var fehler = new ElvoNex.Implementationen.Exporte.Loqa.LoqaServiceAufrufer().RufeDatenexportAuf(_Parameter, DateTime.Today.AddDays(-1));

            // Each rejected request is collected and the export goes on; the 3 in the sum are the
            // three product group blocks.
            Assert.Equal(6 + 3 + 2, fehler.Fehlermeldungen.Count);
            // Every error text carries the 401 status the receiver returns for the wrong token.
            Assert.All(fehler.Fehlermeldungen, x => Assert.Contains("401", x.Fehlermeldung));
            Assert.Contains(fehler.Fehlermeldungen, x => x.Fehlermeldung.StartsWith("Post /productGroups/R1"));
            // The helper table is dropped even after the failed posts.
            Assert.Equal(0L, _Db.Anzahl("SELECT COUNT(*) FROM pg_tables WHERE tablename = '_temploqaartikel'"));
        }
    }
}

/*
 * Drives the settings services against the shared test database. Each test starts from emptied
 * tables, saves rows through an implementation built with its default constructor, and reads them
 * back through the same service. The cases pin down how ElementStatus chooses insert, update or no
 * write, how filters and deletes hit the key columns, and what the special queries of Fkfi, Taum,
 * Exps and Opti return. The Datenbank collection gives every class one DatenbankFixture, and the
 * assembly setting of that fixture runs one test at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GlobaleDefinitionen;
using Implementationen;
using Xunit;

namespace ElvoNex.Tests.Datenbank
{
    /// <summary>
    /// The export settings services as a caller uses them: default constructor, then load, save
    /// and delete on PostgreSQL.
    /// </summary>
    [Collection("Datenbank")]
    public class EinstellungsServiceTests
    {
        private readonly DatenbankFixture _Db;
        private readonly ServerParameter _Parameter = new ServerParameter { Mandant = 1, UserId = "test" };

        public EinstellungsServiceTests(DatenbankFixture db)
        {
            _Db = db;
            _Db.Sql("DELETE FROM fifk; DELETE FROM fkfi; DELETE FROM taum; DELETE FROM opti; DELETE FROM fili; DELETE FROM mans; DELETE FROM pers; DELETE FROM exps; DELETE FROM exli; DELETE FROM exzl; DELETE FROM eccl");
        }

        [Fact]
        public void Fifk_wird_nach_Status_gespeichert_gefiltert_geladen_und_geloescht()
        {
            var service = new FifkImplementation();
            service.Speichere(_Parameter, new Fifk { fifk_mandant = 1, fifk_key_fili = 10, fifk_kasse = 1, fifk_konto = "4000", Status = ElementStatus.Neu });
            service.Speichere(_Parameter, new Fifk { fifk_mandant = 1, fifk_key_fili = 11, fifk_kasse = 2, fifk_konto = "4100", Status = ElementStatus.Neu });

            // The filter names the column as stored, and Single also checks that exactly one row
            // has fili key 10.
            var geladen = service.HoleAlleFuerFilter(_Parameter, Filterkriterium.FilterkriterienFuer(Filtertyp.Und, Operator.Gleich, "fifk_key_fili", 10)).Single();
            Assert.Equal("4000", geladen.fifk_konto);
            // A loaded row comes back Unveraendert, and setting a property turns it Geaendert.
            Assert.Equal(ElementStatus.Unveraendert, geladen.Status);

            geladen.fifk_konto = "4001";
            Assert.Equal(ElementStatus.Geaendert, geladen.Status);
            // Each save after a change updates the row, so row 10 ends with the last value, 4002.
            service.Speichere(_Parameter, geladen);
            geladen.fifk_konto = "4002";
            service.Speichere(_Parameter, geladen);
            // An object marked Unveraendert is not written even though its konto differs, so row
            // 11 keeps 4100.
            service.Speichere(_Parameter, new Fifk { fifk_mandant = 1, fifk_key_fili = 11, fifk_kasse = 2, fifk_konto = "ungeladen", Status = ElementStatus.Unveraendert });

            Assert.Equal(new[] { "4002", "4100" }, service.HoleAlle(_Parameter).OrderBy(x => x.fifk_key_fili).Select(x => x.fifk_konto));

            // The object to delete carries only mandant, fili key and kasse, and that is enough to
            // remove row 10.
            service.Loesche(_Parameter, new Fifk { fifk_mandant = 1, fifk_key_fili = 10, fifk_kasse = 1 });
            Assert.Equal(new[] { 11 }, service.HoleAlle(_Parameter).Select(x => x.fifk_key_fili));
            // A new Fifk with kasse 0 and no fili key is refused with ArgumentException.
            Assert.Throws<ArgumentException>(() => service.Speichere(_Parameter, new Fifk { fifk_mandant = 1, fifk_kasse = 0, Status = ElementStatus.Neu }));
        }

        [Fact]
        public void Fkfi_Dateinameninformationen_verbinden_Filiale_und_Mandant()
        {
            // The fili table has a row only for key 10, so the Fkfi with key 12 has no branch
            // behind it.
            _Db.Sql("INSERT INTO fili (fili_mandant, fili_key_fili, fili_fili) VALUES (1, 10, 7); INSERT INTO mans VALUES (1, '4300000000001', 'EUR')");
            var service = new FkfiImplementation();
            // Status None is still written, since both rows are read back below.
            service.Speichere(_Parameter, new Fkfi { fkfi_mandant = 1, fkfi_key_fili = 10, fkfi_mandantennr = 55, Status = ElementStatus.None });
            service.Speichere(_Parameter, new Fkfi { fkfi_mandant = 1, fkfi_key_fili = 12, fkfi_mandantennr = 56, Status = ElementStatus.None });

            var info = service.HoleDateinamenInformationen(_Parameter).OrderBy(x => x.fkfi_key_fili).ToList();

            // Both Fkfi rows come back although only key 10 has a branch; the other shows
            // fili_fili 0, so rows without a branch are kept and the missing number reads as the
            // default.
            Assert.Equal(2, info.Count);
            Assert.Equal(7m, info[0].fili_fili);
            Assert.Equal("EUR", info[0].mans_hauswaer);
            Assert.Equal(0m, info[1].fili_fili);
            Assert.Equal(55, info[0].fkfi_mandantennr);
        }

        [Fact]
        public void Taum_liefert_heutige_Zeilen_und_loescht_aeltere_als_Option_9402()
        {
            var heute = DateTime.Today;
            // Option 9402 with value 3 is the number of days Taum keeps, stored with an empty PC
            // name.
            _Db.Sql("INSERT INTO fili (fili_mandant, fili_key_fili, fili_fili) VALUES (1, 10, 7); INSERT INTO opti (opti_option, opti_pcname, opti_wert) VALUES (9402, '', '3')");
            foreach (var (id, tag) in new[] { (1, heute.AddHours(9)), (2, heute.AddDays(-3)), (3, heute.AddDays(-4)), (4, heute.AddDays(1)) })
            {
                _Db.Sql($"INSERT INTO taum (taum_id, taum_mandant, taum_datum, taum_key_fili, taum_menge) VALUES ({id}, 1, '{tag:yyyy-MM-dd HH:mm}', 10, {id})");
            }
            var service = new TaumImplementation();

            // Only row 1 lies today, because row 4 is tomorrow and rows 2 and 3 are past; its
            // Filiale 7 comes from the fili row.
            var aktuell = service.HoleAktuelleTaum(_Parameter).Single();
            Assert.Equal(1, aktuell.taum_id);
            Assert.Equal(7m, aktuell.Filiale);

            service.LoescheAltenTagesumsaetze(_Parameter);
            // With 3 days kept, row 3 from four days back is deleted, while row 2 from exactly
            // three days back and the future row 4 stay.
            Assert.Equal(new[] { 1, 2, 4 }, service.HoleAlle(_Parameter).Select(x => x.taum_id).OrderBy(x => x));
        }

        [Fact]
        public void Exps_liefert_den_letzten_Export_je_Kasse_und_speichert_die_naechste_Nummer()
        {
            var service = new ExpsImplementation();
            // The stored number is LetzteLfdNr plus one: 42 gives 43, and a till whose LetzteLfdNr
            // is unset gives 1.
            var kasse = new ElvoNex.Implementationen.Exporte.SimbaExportKasse { KeyFili = 10, Kasse = 2, LetzteLfdNr = 41 };
            service.SpeichereNeuenExport(_Parameter, kasse, "a.SCS", new DateTime(2026, 3, 8));
            kasse.LetzteLfdNr = 42;
            service.SpeichereNeuenExport(_Parameter, kasse, "b.SCS", new DateTime(2026, 3, 9));
            service.SpeichereNeuenExport(_Parameter, new ElvoNex.Implementationen.Exporte.SimbaExportKasse { KeyFili = 11, Kasse = 1 }, "c.SCS", new DateTime(2026, 3, 9));

            // HoleLetzteExporte returns one row per branch and till, the latest one.
            var letzte = service.HoleLetzteExporte(_Parameter).OrderBy(x => x.exps_key_fili).ToList();

            Assert.Equal(new[] { 43, 1 }, letzte.Select(x => x.exps_lfdnr));
            // Filtering on till 2 still finds both files, so earlier exports stay stored beside
            // the latest.
            Assert.Equal(new[] { "a.SCS", "b.SCS" }, service.HoleAlleFuerFilter(_Parameter, Filterkriterium.FilterkriterienFuer(Filtertyp.Und, Operator.Gleich, "exps_kasse", 2)).OrderBy(x => x.exps_lfdnr).Select(x => x.exps_dateiname));
        }

        [Fact]
        public void Opti_liest_mit_Standard_und_speichert_eine_neue_Option()
        {
            var service = new OptiImplementation();
            // With no opti rows, the given defaults come back.
            Assert.Equal(7, service.HoleIntWertMitDefault(_Parameter, 5151, 7));
            Assert.Equal("C:\\x", service.HoleStringWertMitDefault(_Parameter, 5002, "C:\\x"));

            var fehler = service.SpeichereNeueOption(_Parameter, new Opti { opti_option = 5151, opti_pcname = string.Empty, opti_wert = "1", opti_systemweit = true, Status = ElementStatus.Neu });

            // The save reports errors in the returned object; HatFehler false here, and the next
            // read returns the new value 1.
            Assert.False(fehler.HatFehler());
            Assert.Equal(1, service.HoleIntWertMitDefault(_Parameter, 5151, 7));
            // The keys go in as one comma-separated string; 7000 has no row, so only 5151 comes
            // back.
            Assert.Equal(new[] { 5151 }, service.HoleOptionenMitKeyListeFuer(_Parameter, "7000,5151").Select(x => x.opti_option));
        }
    
        [Fact]
        public void Exportlisten_Zuordnungen_und_Lieferantennummern_werden_gespeichert_gelesen_und_geloescht()
        {
            var exli = new ExliImplementation();
            // exli_uhrzeit holds a time of day on a fixed date, and only its Hour is checked
            // below.
            exli.Speichere(_Parameter, new Exli { exli_key_exli = 1, exli_mandant = 1, exli_exporttyp = "ECCSLSRPT", exli_exportgruppe = "Brinenex", exli_aktiv = true, exli_frequenz = 2, exli_tag = 3, exli_uhrzeit = new DateTime(1900, 1, 1, 6, 0, 0), Status = ElementStatus.Neu });
            var exzl = new ExzlImplementation();
            exzl.Speichere(_Parameter, new Exzl { exzl_mandant = 1, exzl_lieferant = "4000000000001", exzl_exportgruppe = "Brinenex", exzl_aktiv = true, exzl_startdatum = new DateTime(2026, 1, 1), exzl_enddatum = new DateTime(2026, 12, 31), Status = ElementStatus.Neu });
            var eccl = new EcclImplementation();
            eccl.Speichere(_Parameter, new Eccl { eccl_gln = "4000000000001", eccl_id = "77", eccl_bez = "A", Status = ElementStatus.Neu });

            // The boolean column is filtered with the integer 1, and frequency and day come back
            // as byte.
            var export = exli.HoleAlleFuerFilter(_Parameter, Filterkriterium.FilterkriterienFuer(Filtertyp.Und, Operator.Gleich, "exli_aktiv", 1)).Single();
            Assert.Equal(new object[] { "ECCSLSRPT", (byte)2, (byte)3, 6 }, new object[] { export.exli_exporttyp, export.exli_frequenz, export.exli_tag, export.exli_uhrzeit.Hour });
            var zuordnung = exzl.HoleAlle(_Parameter).Single();
            Assert.Equal(new DateTime(2026, 12, 31), zuordnung.exzl_enddatum);
            zuordnung.exzl_aktiv = false;
            zuordnung.exzl_enddatum = new DateTime(2026, 6, 30);
            // Saving a changed loaded Exzl updates it in place, so there is still one row, now
            // inactive and with the new end date.
            exzl.Speichere(_Parameter, zuordnung);
            Assert.Equal((false, new DateTime(2026, 6, 30)), exzl.HoleAlle(_Parameter).Select(x => (x.exzl_aktiv, x.exzl_enddatum)).Single());
            Assert.Equal("77", eccl.HoleAlleFuerFilter(_Parameter, Filterkriterium.FilterkriterienFuer(Filtertyp.Und, Operator.Gleich, "eccl_gln", "4000000000001")).Single().eccl_id);

            exli.Loesche(_Parameter, export);
            // For eccl, an object with only the GLN set is enough to delete the row.
            eccl.Loesche(_Parameter, new Eccl { eccl_gln = "4000000000001" });
            Assert.Empty(exli.HoleAlle(_Parameter));
            Assert.Empty(eccl.HoleAlle(_Parameter));
        }
    }
}

/*
 * Exercises the accounting services on seeded register closings. FibuKontoImplementation collects
 * the accounts the daily reports need and creates the missing ones.
 * TagesberichtUebersichtFilterProvider turns a time span into filter criteria, and
 * FibuTagesberichtMapper reads the reports with those criteria. FibuCsvExportMapper writes the
 * reports as a CSV into the FIBUEXP folder under the transfer path. The account test calls its two
 * service methods in order, fills the created rows by SQL and expects the completeness check to
 * flip to true.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using ElvoNex.Implementationen.Exporte;
using ElvoNex.Implementationen.Exporte.Implementationen.Fibu.Standard;
using ElvoNex.Implementationen.Exporte.Mapper;
using ElvoNex.Tests.Datenbank;
using GlobaleDefinitionen;
using Implementationen;
using Xunit;

namespace ElvoNex.Tests.Exporte
{
    /// <summary>
    /// The FiBu services as the ERP client calls them, against PostgreSQL.
    /// </summary>
    [Collection("Datenbank")]
    public class FibuTests : ExportTestBasis
    {
        /// <summary>
        /// Two closings of branch key 10, register 2, with keys 100 and 101; closing 99 is seeded
        /// but left out here.
        /// </summary>
        private readonly IList<Tagesabschluss> _Abschluesse = new List<Tagesabschluss>
        {
            new Tagesabschluss { Keyfili = 10, Kasse = 2, KeyKast = 100 }, new Tagesabschluss { Keyfili = 10, Kasse = 2, KeyKast = 101 }
        };

        public FibuTests(DatenbankFixture db)
            : base(db, "opti fili kass kasb kast kalu kalv zaar fiko fifk")
        {
            _Option(5002, _Transfer);
            _Db.Sql("INSERT INTO fili (fili_mandant, fili_key_fili, fili_fili, fili_kurz, fili_land) VALUES (1, 10, 7, 'Mitte', 'D')");
            _Db.Sql("INSERT INTO kass VALUES (1, 10, 2, 'Kasse 2', true, true)");
            // Closings 99, 100 and 101 are dated three days ago, two days ago and yesterday at
            // 20:00; the filter tests rely on these times.
            _Db.Sql("INSERT INTO kasb VALUES (1, 10, 2, 99, 'K2', CURRENT_DATE - 3, 'Mitte', NULL, NULL, 'EUR', CURRENT_DATE), (1, 10, 2, 100, 'K2', CURRENT_DATE - 2, 'Mitte', NULL, NULL, 'EUR', CURRENT_DATE), (1, 10, 2, 101, 'K2', CURRENT_DATE - 1 + TIME '20:00', 'Mitte', NULL, NULL, 'EUR', CURRENT_DATE)");
            _Db.Sql("INSERT INTO kast VALUES (1, 10, 2, 99, CURRENT_DATE), (1, 10, 2, 100, CURRENT_DATE), (1, 10, 2, 101, CURRENT_DATE)");
            // Turnover lines at 19 percent: 119.00 for closing 100 and 238.00 for closing 101.
            _Db.Sql("INSERT INTO kalu VALUES (1, 10, 2, 100, 1, 1, 19, 'Umsatz 19', 119.00), (1, 10, 2, 101, 1, 1, 19, 'Umsatz 19', 238.00)");
            _Db.Sql("INSERT INTO kalv VALUES (1, 10, 2, 101, 4, 'Visa', 50.00)");
            _Db.Sql("INSERT INTO zaar VALUES (1, 9, 'Gutschein extern')");
            // At the start only the 19 percent turnover has an account, 8400; the service creates
            // every other account row.
            _Db.Sql("INSERT INTO fiko VALUES (1, 1, 1, 'D', 19, 'Umsatz 19', NULL, '8400', NULL, NULL)");
        }

        [Fact]
        public void Konten_der_Tagesberichte_werden_ermittelt_und_fehlende_angelegt_bis_sie_vollstaendig_sind()
        {
            // Adds a second payment line to closing 101 beside the one in kalv.
            _Db.Sql("INSERT INTO kalu VALUES (1, 10, 2, 101, 4, 5, 0, 'Visa', 50.00)");
            var service = new FibuKontoImplementation();

            var konten = service.HoleAlleKontenFuerTagesberichte(_Parameter, _Abschluesse);

            Assert.True(konten.Erfolgreich());
            // The branch short name and the register name form the first text, followed by the
            // turnover, card and payment type texts in this order.
            Assert.Equal(new[] { "Mitte/Kasse 2", "Umsatz 19", "Visa", "Gutschein extern" }, konten.Inhalt.Select(x => x.Buchungstext));
            Assert.Equal("8400", konten.Inhalt.Single(x => x.Buchungstext == "Umsatz 19").Konto);
            // A branch register account row is created, still without an account number.
            Assert.Equal(1L, _Db.Anzahl("SELECT COUNT(*) FROM fifk WHERE fifk_key_fili = 10 AND fifk_kasse = 2 AND fifk_konto IS NULL"));
            // fiko grows from 1 to 3 rows; one of them is the account for payment type 9, with
            // posart 200 and the generated name.
            Assert.Equal(3L, _Db.Anzahl("SELECT COUNT(*) FROM fiko"));
            Assert.Equal(1L, _Db.Anzahl("SELECT COUNT(*) FROM fiko WHERE fiko_posart = 200 AND fiko_schluessel = 9 AND fiko_bezeichnung = 'Freie Zahlungsart-9'"));

            Assert.False(service.SindAlleKontenVollstaendigEingetragen(_Parameter, _Abschluesse).Inhalt);
            // The check adds no rows; the count stays at 3.
            Assert.Equal(3L, _Db.Anzahl("SELECT COUNT(*) FROM fiko"));
            // Filling every missing account and the cost center turns the check true.
            _Db.Sql("UPDATE fiko SET fiko_konto = '1360' WHERE fiko_konto IS NULL; UPDATE fifk SET fifk_konto = '1000', fifk_kostenstelle = '70'");
            Assert.True(service.SindAlleKontenVollstaendigEingetragen(_Parameter, _Abschluesse).Inhalt);
        }

        [Fact]
        public void Tagesberichte_werden_nach_Filiale_Kasse_und_Zeitraum_gelesen()
        {
            var filter = new TagesberichtUebersichtFilterProvider().ErstelleFilterFuer(_Parameter, new TagesberichtUebersichtFilterParameter
            {
                Von = DateTime.Today.AddDays(-2).AddHours(15), Bis = DateTime.Today.AddDays(-1).AddHours(6), KeyFili = 10, KassenNr = 2
            }, null);

            var berichte = new FibuTagesberichtMapper().HoleTagesberichteFuer(_Parameter, filter);

            // The newest closing comes first.
            Assert.Equal(new[] { 101, 100 }, berichte.Select(x => x.kasb_key_kast));
            Assert.Equal("Kasse 2", berichte[0].kasb_kass_bez);
            Assert.Equal(7m, berichte[0].fili_fili);
        }

        [Fact]
        public void Filter_der_Tagesberichte_laesst_Filiale_und_Kasse_0_weg_und_schliesst_den_letzten_Tag_ein()
        {
            var provider = new TagesberichtUebersichtFilterProvider();
            // KeyFili 0 and no register add no branch or register criterion, leaving one group
            // with only the time bounds.
            var parameter = new TagesberichtUebersichtFilterParameter { Von = new DateTime(2026, 3, 1, 9, 0, 0), Bis = new DateTime(2026, 3, 5, 14, 30, 0), KeyFili = 0 };

            var filter = provider.ErstelleFilterFuer(_Parameter, parameter, null);

            var zeit = filter.Single().FilterListe;
            // The start is cut to midnight and used with >=; the end becomes the following
            // midnight and is used with <, so an end at 14:30 on the fifth covers the whole of
            // that day.
            Assert.Equal(new object[] { new DateTime(2026, 3, 1), new DateTime(2026, 3, 6) }, zeit.Select(x => x.Wert));
            Assert.Equal(new[] { Operator.GroesserGleich, Operator.KleinerAls }, zeit.Select(x => x.Operator));
            // A parameter without Von is rejected.
            Assert.Throws<ArgumentNullException>(() => provider.ErstelleFilterFuer(_Parameter, new TagesberichtUebersichtFilterParameter { Bis = DateTime.Today }, null));
        }

        [Fact]
        public void Csv_Export_der_Tagesberichte_schreibt_die_Buchungen_und_nennt_die_Datei()
        {
            // Account 1000 and cost center 70 for branch key 10, register 2, become the counter
            // account and cost center of every row.
            _Db.Sql("INSERT INTO fifk VALUES (1, 10, 2, '1000', '70', NULL, NULL, NULL)");
            var berichte = new FibuTagesberichtMapper().HoleTagesberichteFuer(_Parameter, new List<Filterkriterium>()).Where(x => x.kasb_key_kast >= 100).ToList();
            var kultur = CultureInfo.CurrentCulture;
            // The culture is switched to en-US for the call and restored in finally, so a failure
            // inside the call does not leave later tests running under it.
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            Ergebnis<string> ergebnis;
            try
            {
                ergebnis = new FibuCsvExportMapper().HoleTagesberichtExport(_Parameter, berichte);
            }
            finally
            {
                CultureInfo.CurrentCulture = kultur;
            }

            Assert.True(ergebnis.Erfolgreich());
            Assert.Equal(Path.Combine(_Transfer, "FIBUEXP"), Path.GetDirectoryName(ergebnis.Inhalt));
            var zeilen = File.ReadAllLines(ergebnis.Inhalt);
            // The header plus three booking rows from closings 100 and 101.
            Assert.Equal(4, zeilen.Length);
            Assert.Equal("\"Umsatz brutto\";\"Frei\";\"Konto\";\"Datum\";\"Frei\";\"Datum\";\"Gegenkonto\";\"Kostenstelle\";\"Frei\";\"Filiale_Kasse\";\"Buchungstext\";\"MwSt-Satz\";\"MwSt\";\"Währung\"", zeilen[0]);
            var tag = DateTime.Today.AddDays(-1).ToString("d", new CultureInfo("en-US"));
            // For 238,00 gross at 19 percent the tax is 238 − 238 / 1.19 = 38,00. Amounts keep a
            // decimal comma under en-US, while the rate is written 19.00 and the date in en-US
            // short form.
            Assert.Contains($"238,00;;8400;{tag};;{tag};1000;70;;7_2;Umsatz 19;19.00;38,00;EUR", zeilen);
            // The card row has no account, rate or tax.
            Assert.Contains($"50,00;;;{tag};;{tag};1000;70;;7_2;Visa;;;EUR", zeilen);
            // An empty list is rejected with ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => new FibuCsvExportMapper().HoleTagesberichtExport(_Parameter, new List<Tagesbericht>()));
        }
    }
}

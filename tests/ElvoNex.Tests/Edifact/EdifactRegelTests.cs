/*
 * Checks single EDIFACT formatting rules in isolation: escaping of separator characters, price
 * text that does not depend on culture, how a booking on the last exported day is grouped and
 * numbered, equality of report parameters, and a serializer round trip of a booking row. Each test
 * builds its objects directly and calls one method, with no database or file access.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using ElvoNex.Implementationen.Exporte;
using GlobaleDefinitionen;
using Xunit;

namespace ElvoNex.Tests.Edifact
{
    public class EdifactRegelTests
    {
        [Theory]
        [InlineData("a+b?", "a?+b??")]
        [InlineData("x:y'z", "x?:y?'z")]
        [InlineData("", "")]
        [InlineData(null, null)]
        public void Sonderzeichen_werden_mit_dem_Freigabezeichen_geschuetzt(string wert, string erwartet)
        {
            // Each of the characters +, :, ' and ? gets a ? in front, so "a+b?" becomes "a?+b??";
            // empty and null inputs come back unchanged.
            Assert.Equal(erwartet, new UnaSegment().ErsetzeSonderzeichen(wert));
        }

        [Fact]
        public void Preise_haben_Punkt_und_zwei_Stellen_unabhaengig_von_der_Kultur()
        {
            var kultur = Thread.CurrentThread.CurrentCulture;
            // German culture uses a comma as decimal separator, so switching to it shows whether
            // price text follows the thread culture; the finally block restores the old culture
            // for later tests on this thread.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var buchung = new ExportAuswertungsdaten { EkNetto = 3.456m, VkIstBrutto = 1234.5m };
                // 3.456 is rounded to 3.46 and 1234.5 is padded to 1234.50, with a point and no
                // thousands separator; the BRINENEX and TELVINIA segments put different qualifiers
                // around the values.
                Assert.Equal("PRI+AAA:3.46::NTP'", new Implementationen.Exporte.BRINENEX.PriSegment(Preistyp.HaendlerEkOhneMwSt, buchung).ToString());
                Assert.Equal("PRI+NTP:1234.50::RTP'", new Implementationen.Exporte.TELVINIA.PriSegment(Preistyp.VkPreisMitMwSt, buchung).ToString());
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = kultur;
            }
        }

        /// <summary>
        /// A booking on the end day of the last export belongs to the days sent again; without
        /// newer bookings the last message number is used up and no message written.
        /// </summary>
        [Fact]
        public void Buchungen_am_Ende_des_letzten_Exports_gehoeren_zu_den_erneut_gesendeten_Tagen()
        {
            // The time is 23:59 on the same day that exlo_zeitraum_bis names at midnight, so a
            // plain timestamp comparison would count this booking as newer than the last export.
            var tag = new DateTime(2026, 3, 8, 23, 59, 0);
            var parameter = new ReportParameter<ExportAuswertungsdaten>
            {
                Exportdaten = new List<ExportAuswertungsdaten> { new ExportAuswertungsdaten { BkorNummer = 1, GlnFiliale = "F1", GlnHersteller = "H", Ean = "1", BuchungsDatum = tag } },
                ExportLog = new Exlo { exlo_zeitraum_bis = tag.Date },
                NachrichtenNr = 0
            };

            var texte = new Implementationen.Exporte.BRINENEX.SalesReport.Report().Erstelle(new ServerParameter(), parameter).Select(x => x.ToString()).ToList();

            Assert.Single(texte, x => x.StartsWith("UNH"));
            Assert.Contains("UNH+1+SLSRPT:D:96A:UN:EAN004'", texte);
            // Starting from 0, the message for the resent day takes number 1, and the counter
            // still ends at 2.
            Assert.Equal(2, parameter.NachrichtenNr);
        }

        [Fact]
        public void Reportparameter_mit_gleichen_Daten_sind_gleich_und_gleich_gehasht_auch_ohne_Daten()
        {
            var buchung = new ExportAuswertungsdaten { BkorNummer = 1, GlnHersteller = "H" };
            ReportParameter<ExportAuswertungsdaten> Parameter(params ExportAuswertungsdaten[] daten) =>
                new ReportParameter<ExportAuswertungsdaten> { DateiNr = 1, Exportdaten = daten.Length == 0 ? null : daten.ToList() };

            // The set keeps one element, so a parameter holding a booking once equals, and hashes
            // like, one holding the same booking twice.
            Assert.Single(new HashSet<ReportParameter<ExportAuswertungsdaten>> { Parameter(buchung), Parameter(buchung, buchung) });
            // Null Exportdaten on both sides compare equal, and null against a filled list is
            // unequal from either side without throwing.
            Assert.True(Parameter() == Parameter());
            Assert.False(Parameter() == Parameter(buchung));
            Assert.False(Parameter(buchung).Equals(Parameter()));
        }

        [Fact]
        public void Buchungszeile_kommt_ueber_den_DataContractSerializer_vollstaendig_an()
        {
            var buchung = new ExportAuswertungsdaten { GlnFiliale = "F1", GlnHersteller = "H", Ean = "4001234567890", BkorNummer = 7, BuchungsDatum = new DateTime(2026, 3, 8), Menge = 2, VkIstBrutto = 19.95m, Mandant = 1 };
            var serializer = new DataContractSerializer(typeof(ExportAuswertungsdaten));
            using (var strom = new MemoryStream())
            {
                serializer.WriteObject(strom, buchung);
                // WriteObject leaves the stream at its end, so it must be rewound before
                // ReadObject can read the XML back.
                strom.Position = 0;
                // Assert.Equal uses the equality of ExportAuswertungsdaten, so the test passes
                // only if the fields that equality compares survive serialization.
                Assert.Equal(buchung, serializer.ReadObject(strom));
            }
        }
    }
}

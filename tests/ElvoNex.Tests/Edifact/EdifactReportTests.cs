/*
 * Builds complete BRINENEX and TELVINIA EDIFACT interchanges from in-memory booking rows and
 * compares every segment text, in order, with an expected list. Shared helpers create bookings
 * with fixed prices and text fields, parameters with fixed sender, receiver, supplier and
 * numbering, and the segment blocks that repeat in sales reports. The constructor pins the static
 * clock delegates of the message creators and UNB segments to one fixed time so creation
 * timestamps are predictable, and Dispose puts DateTime.Now back so other tests see the real
 * clock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElvoNex.Implementationen.Exporte;
using GlobaleDefinitionen;
using Xunit;

namespace ElvoNex.Tests.Edifact
{
    /// <summary>
    /// Builds each report through its Report class, as the export creator does, and reads the
    /// segment texts.
    /// </summary>
    public class EdifactReportTests : IDisposable
    {
        /// <summary>
        /// This time appears as 260310:1405 in UNB and as 202603101405 in the DTM+137 creation date
        /// of the BRINENEX messages.
        /// </summary>
        private static readonly DateTime _Jetzt = new DateTime(2026, 3, 10, 14, 5, 0);
        private static readonly DateTime _Tag1 = new DateTime(2026, 3, 8, 10, 30, 0);
        private static readonly DateTime _Tag2 = new DateTime(2026, 3, 9, 11, 0, 0);

        /// <summary>
        /// xUnit creates a new instance for each test, so this runs before every test; the
        /// delegates are static and stay replaced until Dispose runs.
        /// </summary>
        public EdifactReportTests()
        {
            SlsRptNachrichtenErstellerBasis.AktuellesDatum = () => _Jetzt;
            InvRptNachrichtenErstellerBasis.AktuellesDatum = () => _Jetzt;
            Implementationen.Exporte.BRINENEX.SalesReport.UnbSegment.AktuellesDatum = () => _Jetzt;
            Implementationen.Exporte.BRINENEX.InventoryUReport.UnbSegment._AktuellesDatum = () => _Jetzt;
            Implementationen.Exporte.TELVINIA.SalesReport.UnbSegment.AktuellesDatum = () => _Jetzt;
        }

        public void Dispose()
        {
            SlsRptNachrichtenErstellerBasis.AktuellesDatum = () => DateTime.Now;
            InvRptNachrichtenErstellerBasis.AktuellesDatum = () => DateTime.Now;
            Implementationen.Exporte.BRINENEX.SalesReport.UnbSegment.AktuellesDatum = () => DateTime.Now;
            Implementationen.Exporte.BRINENEX.InventoryUReport.UnbSegment._AktuellesDatum = () => DateTime.Now;
            Implementationen.Exporte.TELVINIA.SalesReport.UnbSegment.AktuellesDatum = () => DateTime.Now;
        }

        /// <summary>
        /// The prices are chosen so rounding shows in the text: VkIstBrutto 22.015 is written as
        /// 22.02. Farbe contains a + that must be escaped.
        /// </summary>
        private static ExportAuswertungsdaten _Buchung(int bkor, string filiale, DateTime tag, string ean, int menge, string filiale2 = null)
        {
            return new ExportAuswertungsdaten
            {
                BkorNummer = bkor, GlnFiliale = filiale, GlnFiliale2 = filiale2, GlnHersteller = "4000000000001", Ean = ean,
                BuchungsDatum = tag, Menge = menge, EkNetto = 10m, VkSollNetto = 20m, VkIstNetto = 18.5m, VkIstBrutto = 22.015m,
                Farbe = "rot+blau", Groesse = "42", HerstellerArtikelNr = "A-1"
            };
        }

        /// <summary>
        /// NachrichtenNr 4 makes the first message number 5, and DateiNr 7 becomes the interchange
        /// reference in UNB and UNZ. gesendetBis sets the end of the last export, which the tests
        /// use to make a day either resent or newer.
        /// </summary>
        private static ReportParameter<ExportAuswertungsdaten> _Parameter(IList<ExportAuswertungsdaten> daten, DateTime gesendetBis)
        {
            return new ReportParameter<ExportAuswertungsdaten>
            {
                Mandant = "4300000000001", EmpfaengerGln = "4000000000009", Lieferant = "4000000000008", Hauswaehrung = "EUR",
                DateiNr = 7, NachrichtenNr = 4, Exportdaten = daten, ExportLog = new Exlo { exlo_zeitraum_bis = gesendetBis }
            };
        }

        private static List<string> _Texte(IReport report, ReportParameter<ExportAuswertungsdaten> parameter)
        {
            return report.Erstelle(new ServerParameter(), parameter).Select(x => x.ToString()).ToList();
        }

        /// <summary>
        /// Each booking line has six segments: LIN with the running line counter, then VkIstNetto,
        /// VkIstBrutto, VkSollNetto and EkNetto as prices in that order, then QTY with the
        /// quantity.
        /// </summary>
        private static IEnumerable<string> _BrinenexSlsVorgang(int zaehler, string ean, int menge)
        {
            return new[] { $"LIN+{zaehler}+4+{ean}:EN'", "PRI+AAA:18.50::RTP'", "PRI+NTP:22.02::RTP'", "PRI+AAB:20.00::RTP'", "PRI+AAA:10.00::NTP'", $"QTY+153:{menge}:PCE'" };
        }

        /// <summary>
        /// These are eight header segments; nr is both the UNH reference and the BGM document
        /// number, and start and end become the report period in DTM+90 and DTM+91.
        /// </summary>
        private static IEnumerable<string> _BrinenexSlsKopf(int nr, DateTime start, DateTime ende)
        {
            return new[] { $"UNH+{nr}+SLSRPT:D:96A:UN:EAN004'", $"BGM+73E+{nr}+9'", "DTM+137:202603101405:203'", $"DTM+90:{start:yyyyMMdd}:102'", $"DTM+91:{ende:yyyyMMdd}:102'", "NAD+BY+4300000000001::9'", "NAD+SU+4000000000001::9'", "CUX+2:EUR:10'" };
        }

        [Fact]
        public void BrinenexSalesReport_sendet_gemeldete_Tage_einzeln_und_Neueres_in_einer_Nachricht()
        {
            // The rows arrive unsorted, yet the expected output lists booking 1 before booking 2,
            // and both Tag1 rows before the Tag2 row.
            var daten = new List<ExportAuswertungsdaten>
            {
                _Buchung(3, "F1", _Tag2, "111", 1),
                _Buchung(2, "F2", _Tag1, "222", 2),
                _Buchung(1, "F1", _Tag1, "111", 3)
            };

            // Data is sent up to Tag1, so Tag1 is a resent day and gets its own message, while the
            // newer Tag2 goes into one further message.
            var texte = _Texte(new Implementationen.Exporte.BRINENEX.SalesReport.Report(), _Parameter(daten, _Tag1.Date));

            var erwartet = new List<string> { "UNA:+.? '", "UNB+UNOA:2+4300000000001:14+4000000000009:14+260310:1405+7'" };
            erwartet.AddRange(_BrinenexSlsKopf(5, _Tag1, _Tag1));
            // Each branch opens a LOC group with the booking day at midnight; the LIN counter runs
            // on across branches within one message, giving 1 and then 2.
            erwartet.AddRange(new[] { "LOC+162+F1::9'", "DTM+356:202603080000:203'" });
            erwartet.AddRange(_BrinenexSlsVorgang(1, "111", 3));
            erwartet.AddRange(new[] { "LOC+162+F2::9'", "DTM+356:202603080000:203'" });
            erwartet.AddRange(_BrinenexSlsVorgang(2, "222", 2));
            // There are 25 segments from UNH to UNT: 8 header segments, 2 plus 6 for each of the
            // two branches, and UNT itself.
            erwartet.Add("UNT+25+5'");
            erwartet.AddRange(_BrinenexSlsKopf(6, _Tag2, _Tag2));
            erwartet.AddRange(new[] { "LOC+162+F1::9'", "DTM+356:202603090000:203'" });
            erwartet.AddRange(_BrinenexSlsVorgang(1, "111", 1));
            // Here 8 header segments, 2 for LOC and DTM, 6 line segments and UNT give 17, and the
            // line counter restarts at 1 in the new message.
            erwartet.Add("UNT+17+6'");
            erwartet.Add("UNZ+1+7'");
            Assert.Equal(erwartet, texte);
        }

        [Fact]
        public void BrinenexUmlagerungsReport_schreibt_eine_Nachricht_je_Filialpaar_und_Tag()
        {
            var daten = new List<ExportAuswertungsdaten>
            {
                _Buchung(1, "F1", _Tag1, "111", 2, "F9"),
                _Buchung(2, "F2", _Tag1, "222", 1, "F9"),
                _Buchung(3, "F1", _Tag1, "333", 4, "F9")
            };

            // Data is sent up to the day before Tag1, so all three transfers count as newer.
            var texte = _Texte(new Implementationen.Exporte.BRINENEX.InventoryUReport.Report(), _Parameter(daten, _Tag1.Date.AddDays(-1)));

            var erwartet = new List<string>
            {
                "UNA:+.? '", "UNB+UNOC:2+4300000000001:14+4000000000009:14+260310:1405+7'",
                "UNH+5+INVRPT:D:96A:UN:EAN004'", "BGM+78+5+9'", "DTM+137:202603101405:203'", "DTM+11:20260308:102'",
                "NAD+BY+4300000000001::9'", "NAD+SU+4000000000001::9'", "NAD+SF+F1::9'", "NAD+ST+F9::9'",
                "LIN+1+4+111:EN'", "QTY+156:2:PCE'", "LIN+2+4+333:EN'", "QTY+156:4:PCE'", "UNT+13+5'",
                "UNH+6+INVRPT:D:96A:UN:EAN004'", "BGM+78+6+9'", "DTM+137:202603101405:203'", "DTM+11:20260308:102'",
                "NAD+BY+4300000000001::9'", "NAD+SU+4000000000001::9'", "NAD+SF+F2::9'", "NAD+ST+F9::9'",
                "LIN+1+4+222:EN'", "QTY+156:1:PCE'", "UNT+11+6'",
                "UNZ+2+7'"
            };
            Assert.Equal(erwartet, texte);
        }

        [Fact]
        public void TelviniaSalesReport_adressiert_den_Lieferanten_mit_Artikelangaben()
        {
            var daten = new List<ExportAuswertungsdaten> { _Buchung(1, "F1", _Tag2, "111", 2) };

            // The booking is on Tag2, after the sent-until day, so one message numbered 5 is
            // written.
            var texte = _Texte(new Implementationen.Exporte.TELVINIA.SalesReport.Report(), _Parameter(daten, _Tag1.Date));

            // Unlike BRINENEX, UNB names the Lieferant instead of EmpfaengerGln and uses syntax
            // version 3. Dates use format 102 without time, LIN has no code 4, and PIA and IMD
            // carry the article number, the size and the escaped colour rot?+blau. UNT counts 20
            // segments.
            var erwartet = new List<string>
            {
                "UNA:+.? '", "UNB+UNOA:3+4300000000001:14+4000000000008:14+260310:1405+7'",
                "UNH+5+SLSRPT:D:96A:UN:EAN007'", "BGM+73E+5+9'", "DTM+137:20260310:102'", "DTM+90:20260309:102'", "DTM+91:20260309:102'",
                "NAD+BY+4300000000001::9'", "NAD+SU+4000000000001::9'", "CUX+2:EUR:10'",
                "LOC+162+F1::9'", "DTM+356:20260309:102'",
                "LIN+1++111:EN'", "PIA+5+A-1:SA::91'", "IMD+C+98+42::91'", "IMD+C+35+rot?+blau::91'",
                "PRI+AAA:18.50::RTP'", "PRI+NTP:22.02::RTP'", "PRI+AAB:20.00::RTP'", "PRI+AAA:10.00::NTP'", "QTY+153:2:PCE'",
                "UNT+20+5'", "UNZ+1+7'"
            };
            Assert.Equal(erwartet, texte);
        }
    }
}

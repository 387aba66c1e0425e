/*
 * Shared message builder for sales reports: each ErstelleFuer call resets its state, builds one
 * message from a list of records and returns that message's segments. Subclasses supply the header
 * segments, a group header called before every record, and the lines for each record; the base
 * appends the UNT trailer. _Filiale and _Tag remember the group most recently opened and are reset
 * together with the list. A null or empty list yields an empty segment list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte
{
    public abstract class SlsRptNachrichtenErstellerBasis : INachrichtenErsteller
    {
        protected List<Segment> _Segmente;
        protected string _Filiale;
        protected DateTime _Tag;

        /// <summary>
        /// Clock that subclasses read for the header's creation date. It is static, so replacing it
        /// in tests affects every instance.
        /// </summary>
        public static Func<DateTime> AktuellesDatum = () => DateTime.Now;

        public IEnumerable<Segment> ErstelleFuer(IList<ExportAuswertungsdaten> auswertungsdaten, string hauswaehrung, int nachrichtennr, int dateinr, string mandantengln)
        {
            // Must run first: it gives each message a new list, so segment counts and group state
            // do not carry over from the previous call.
            _Initialisiere();

            if (_SindKeineAuswertungsdatenVorhanden(auswertungsdaten))
            {
                return _Segmente;
            }

            _ErstelleNachrichtenKopf(auswertungsdaten, hauswaehrung, dateinr, nachrichtennr, mandantengln);
            _ErstelleNachrichtenInhalt(auswertungsdaten);
            _ErstelleNachrichtenFuss(nachrichtennr);

            return _Segmente;
        }

        protected abstract void _ErstelleNachrichtenKopf(IList<ExportAuswertungsdaten> auswertungsdaten, string hauswaehrung, int dateinr, int nachrichtennr, string mandantengln);

        protected abstract void _ErstelleGruppenKopf(ExportAuswertungsdaten buchung);

        protected abstract void _ErstelleVorgang(ExportAuswertungsdaten buchung, int zaehler);

        private bool _SindKeineAuswertungsdatenVorhanden(IEnumerable<ExportAuswertungsdaten> auswertungsdaten)
        {
            return auswertungsdaten == null || !auswertungsdaten.Any();
        }

        /// <summary>
        /// Earliest booking time, including time of day. Min, like Max and First below, throws on
        /// an empty list, which ErstelleFuer rules out before the header is built.
        /// </summary>
        protected DateTime _ErmittleReportStartDatum(IEnumerable<ExportAuswertungsdaten> auswertungsdaten)
        {
            return auswertungsdaten.Min(x => x.BuchungsDatum);
        }

        protected DateTime _ErmittleReportEndeDatum(IEnumerable<ExportAuswertungsdaten> auswertungsdaten)
        {
            return auswertungsdaten.Max(x => x.BuchungsDatum);
        }

        /// <summary>
        /// Only the first record's manufacturer GLN is used; the other records' values are not
        /// compared.
        /// </summary>
        protected string _ErmittleHerstellerGln(IEnumerable<ExportAuswertungsdaten> auswertungsdaten)
        {
            return auswertungsdaten.First().GlnHersteller;
        }

        private void _ErstelleNachrichtenInhalt(IEnumerable<ExportAuswertungsdaten> auswertungsdaten)
        {
            // The counter is 1 for the first record and rises by one per record, so line numbers
            // follow list order across the whole message.
            var zaehler = 0;
            foreach (var buchung in auswertungsdaten)
            {
                zaehler++;
                _ErstelleGruppenKopf(buchung);
                _ErstelleVorgang(buchung, zaehler);
            }
        }

        private void _ErstelleNachrichtenFuss(int nachrichtennr)
        {
            // Count + 1 includes the UNT itself, and _Segmente holds only this message's segments.
            // For example, 28 segments so far give a count of 29.
            _Segmente.Add(new UntSegment((_Segmente.Count + 1).ToString(CultureInfo.InvariantCulture), nachrichtennr.ToString(CultureInfo.InvariantCulture)));
        }

        private void _Initialisiere()
        {
            _Segmente = new List<Segment>();
            // An empty GLN and the minimum date differ from real records, so the first record
            // normally opens a new group.
            _Filiale = String.Empty;
            _Tag = DateTime.MinValue;
        }
    }
}

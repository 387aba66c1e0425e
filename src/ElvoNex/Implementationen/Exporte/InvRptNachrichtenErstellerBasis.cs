/*
 * ErstelleFuer is a template: it resets _Segmente, returns it empty for null or empty data, and
 * otherwise lets the subclass add the header and one block per booking before it appends UNT. The
 * hooks write into the shared list, so one instance builds one message at a time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte
{
    /// <summary>
    /// Base of the inventory and stock-transfer messages: one message per call, header, one block
    /// per booking, UNT. No message is written for empty data.
    /// </summary>
    public abstract class InvRptNachrichtenErstellerBasis : INachrichtenErsteller
    {
        /// <summary>
        /// Replaced at the start of every ErstelleFuer call and filled by the hooks; the caller
        /// receives this same list object.
        /// </summary>
        protected List<Segment> _Segmente;

        public static Func<DateTime> AktuellesDatum = () => DateTime.Now;

        public IEnumerable<Segment> ErstelleFuer(IList<ExportAuswertungsdaten> auswertungsdaten, string hauswaehrung, int nachrichtennr, int dateinr, string mandantengln)
        {
            _Segmente = new List<Segment>();

            // Null and empty input both return the fresh empty list, so no header and no UNT
            // segment are written.
            if (auswertungsdaten == null || !auswertungsdaten.Any())
            {
                return _Segmente;
            }

            _ErstelleNachrichtenKopf(auswertungsdaten, hauswaehrung, dateinr, nachrichtennr, mandantengln);
            var zaehler = 0;
            foreach (var buchung in auswertungsdaten)
            {
                // The pre-increment numbers the bookings from 1, so the third booking gets 3.
                _ErstelleVorgang(buchung, ++zaehler);
            }
            // Count + 1 includes the UNT segment itself.
            _Segmente.Add(new UntSegment((_Segmente.Count + 1).ToString(CultureInfo.InvariantCulture), nachrichtennr.ToString(CultureInfo.InvariantCulture)));

            return _Segmente;
        }

        protected abstract void _ErstelleNachrichtenKopf(IList<ExportAuswertungsdaten> auswertungsdaten, string hauswaehrung, int dateinr, int nachrichtennr, string mandantengln);

        protected abstract void _ErstelleVorgang(ExportAuswertungsdaten buchung, int zaehler);

        protected DateTime _ErmittleReportStartDatum(IEnumerable<ExportAuswertungsdaten> auswertungsdaten)
        {
            // Earliest BuchungsDatum over all bookings; Min throws on an empty sequence.
            return auswertungsdaten.Min(x => x.BuchungsDatum);
        }

        protected string _ErmittleHerstellerGln(IEnumerable<ExportAuswertungsdaten> auswertungsdaten)
        {
            // Only the first booking is read, so a different GLN later in the list has no effect.
            return auswertungsdaten.First().GlnHersteller;
        }

        protected string _ErmittleFilialGln(IEnumerable<ExportAuswertungsdaten> auswertungsdaten)
        {
            return auswertungsdaten.First().GlnFiliale;
        }
    }
}

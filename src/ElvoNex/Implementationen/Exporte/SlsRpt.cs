/*
 * Builds a sales report file: the subclass header, then messages, then a UNZ trailer with the file
 * number. Messages come in two passes. The first pass writes one message per distinct booking day
 * up to and including the day the exported period ends, oldest day first. The second pass writes
 * one message with every booking after that day. Records in each message are ordered by
 * BkorNummer, and each message takes the next message number. _ErstelleKopf must set up _Segmente
 * before the passes append to it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte
{
    public abstract class SlsRpt : IReport
    {
        protected List<Segment> _Segmente;
        protected ReportParameter<ExportAuswertungsdaten> _ReportParameter;

        public virtual INachrichtenErsteller NachrichtenErsteller { get; set; }

        public IList<Segment> Erstelle(ServerParameter parameter, ReportParameter<ExportAuswertungsdaten> reportParameter)
        {
            _ReportParameter = reportParameter;

            _ErstelleKopf();
            _ErstelleNachrichten();
            _ErstelleFuss();

            return _Segmente;
        }

        protected abstract void _ErstelleKopf();

        private void _ErstelleNachrichten()
        {
            _ErstelleZurueckliegendeNachrichten();
            _ErstelleAktuelleNachrichten();
        }

        private void _ErstelleZurueckliegendeNachrichten()
        {
            var zurueckliegendeTage = _ErmittleGesendeteTage();

            // The days come from the data itself, so each of these messages has at least one
            // record.
            foreach (var tag in zurueckliegendeTage)
            {
                _Segmente.AddRange(NachrichtenErsteller.ErstelleFuer(_ErmittleAuswertungsDatenFuer(tag), _ReportParameter.Hauswaehrung, ++_ReportParameter.NachrichtenNr, _ReportParameter.DateiNr, _ReportParameter.Mandant));
            }
        }

        private void _ErstelleAktuelleNachrichten()
        {
            // Unlike the daily pass, this list may be empty. A creator based on
            // SlsRptNachrichtenErstellerBasis then returns no segments, but the message number has
            // still been incremented.
            _Segmente.AddRange(NachrichtenErsteller.ErstelleFuer(_ErmittleAuswertungsDatenAb(_ReportParameter.ExportLog.exlo_zeitraum_bis), _ReportParameter.Hauswaehrung, ++_ReportParameter.NachrichtenNr, _ReportParameter.DateiNr, _ReportParameter.Mandant));
        }

        /// <summary>
        /// Strict comparison on dates without time. With the period ending on day D, bookings from
        /// D+1 on belong here, while bookings on D are covered by the daily pass.
        /// </summary>
        private IList<ExportAuswertungsdaten> _ErmittleAuswertungsDatenAb(DateTime ab)
        {
            return _ReportParameter.Exportdaten
                .Where(x => x.BuchungsDatum.Date > ab.Date)
                .OrderBy(x => x.BkorNummer)
                .ToList();
        }

        private IList<ExportAuswertungsdaten> _ErmittleAuswertungsDatenFuer(DateTime tag)
        {
            return _ReportParameter.Exportdaten
                .Where(x => x.BuchungsDatum.Date == tag.Date)
                .OrderBy(x => x.BkorNummer)
                .ToList();
        }

        /// <summary>
        /// Distinct dates of bookings on or before the period's last day, in ascending order. The
        /// query runs only when the foreach in _ErstelleZurueckliegendeNachrichten enumerates it.
        /// </summary>
        private IEnumerable<DateTime> _ErmittleGesendeteTage()
        {
            return _ReportParameter.Exportdaten
                .Where(x => x.BuchungsDatum.Date <= _ReportParameter.ExportLog.exlo_zeitraum_bis.Date)
                .Select(y => y.BuchungsDatum.Date)
                .Distinct()
                .OrderBy(x => x.Date);
        }

        private void _ErstelleFuss()
        {            
            _Segmente.Add(new UnzSegment(_ReportParameter.DateiNr.ToString(CultureInfo.InvariantCulture)));
        }
    }
}

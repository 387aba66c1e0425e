/*
 * Builds the segment list for an inventory report file: the subclass header, then one message per
 * branch, then a UNZ trailer with the file number. Erstelle stores the report parameters first,
 * and _ErstelleKopf must create _Segmente before any message is appended to it. Records are
 * grouped by branch GLN. For each branch, all its records are gathered into _FilialExportdaten,
 * narrowed to bookings after the exported period, ordered, and passed to NachrichtenErsteller,
 * which returns that message's segments. The message number in the report parameters is
 * incremented in place before each message is created.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte
{
    public abstract class InvRpt : IReport
    {
        protected List<Segment> _Segmente;
        protected ReportParameter<ExportAuswertungsdaten> _ReportParameter;
        /// <summary>
        /// Records of the branch currently being processed. This is set per branch just before its
        /// message is built, and it is read by _ErmittleAuswertungsDatenAb.
        /// </summary>
        protected IEnumerable<ExportAuswertungsdaten> _FilialExportdaten;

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
            _ErstelleAktuelleNachrichten();
        }

        private void _ErstelleAktuelleNachrichten()
        {
            IEnumerable<ExportAuswertungsdaten> filialenExportdaten = _GruppiereExportdatenNachFiliale();
            foreach (ExportAuswertungsdaten exportdaten in filialenExportdaten)
            {
                _ErweitereSegmenteMitDenExportdaten(exportdaten);
            }
        }

        /// <summary>
        /// Takes the first record of each distinct GlnFiliale as that branch's representative.
        /// GroupBy keeps groups in order of first appearance, so branches are processed in input
        /// order.
        /// </summary>
        protected virtual IEnumerable<ExportAuswertungsdaten> _GruppiereExportdatenNachFiliale()
        {
            return _ReportParameter.Exportdaten.GroupBy(x => x.GlnFiliale).Select(x => x.First());
        }

        private void _ErweitereSegmenteMitDenExportdaten(ExportAuswertungsdaten exportdaten)
        {
            _FilialExportdaten = _HoleExportdatenFuerFiliale(exportdaten);
            // The message number is incremented before the call, so the first branch gets the
            // stored value plus one. A number is used up even when the creator returns no segments
            // for the branch.
            _Segmente.AddRange(NachrichtenErsteller.ErstelleFuer(_ErmittleAuswertungsDatenAb(_ReportParameter.ExportLog.exlo_zeitraum_bis), _ReportParameter.Hauswaehrung, ++_ReportParameter.NachrichtenNr, _ReportParameter.DateiNr, _ReportParameter.Mandant));
        }

        protected virtual IEnumerable<ExportAuswertungsdaten> _HoleExportdatenFuerFiliale(ExportAuswertungsdaten exportdaten)
        {
            return _ReportParameter.Exportdaten.Where(x => x.GlnFiliale == exportdaten.GlnFiliale);
        }

        private IList<ExportAuswertungsdaten> _ErmittleAuswertungsDatenAb(DateTime ab)
        {
            // Keeps only bookings dated strictly after the day the exported period ends, comparing
            // dates without time. If the period ends at any time on day D, bookings on D are
            // dropped and bookings from D+1 on are kept. Records are then ordered by booking time,
            // with ties broken by EAN, EkNetto and VkIstBrutto.
            return _FilialExportdaten
                .Where(x => x.BuchungsDatum.Date > ab.Date)
                .OrderBy(x => x.BuchungsDatum)
                .ThenBy(x => x.Ean)
                .ThenBy(x => x.EkNetto)
                .ThenBy(x => x.VkIstBrutto)
                .ToList();
        }

        protected virtual void _ErstelleFuss()
        {
            // Closes the interchange with the file number, formatted culture-independently like
            // the number the UNB header carries.
            _Segmente.Add(new UnzSegment(_ReportParameter.DateiNr.ToString(CultureInfo.InvariantCulture)));
        }
    }
}

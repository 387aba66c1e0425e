/*
 * Assembles the inventory transfer interchange: a UNA/UNB header, exported rows grouped by
 * releasing branch, receiving branch and booking date, and a UNZ trailer.
 * _GruppiereExportdatenNachFiliale returns one representative row per combination and stores the
 * group count in _NachrichtenAnzahl, which _ErstelleFuss reads, so grouping must run before the
 * trailer is built. _HoleExportdatenFuerFiliale returns all rows that match a representative on
 * the same three keys.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ElvoNex.Implementationen.Edifact;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte.BRINENEX.InventoryUReport
{
    public class Report : InvRpt
    {
        private INachrichtenErsteller _NachrichtenErsteller;
        /// <summary>
        /// Zero until grouping has run, so a trailer built earlier would report 0.
        /// </summary>
        private int _NachrichtenAnzahl;

        public override INachrichtenErsteller NachrichtenErsteller
        {
            // Created on first access unless a replacement was assigned.
            get { return _NachrichtenErsteller ?? (_NachrichtenErsteller = new NachrichtenErsteller()); }
            set { _NachrichtenErsteller = value; }
        }

        protected override void _ErstelleKopf()
        {
            _Segmente = new List<Segment>
            {
                new UnaSegment(),
                new UnbSegment(_ReportParameter.Mandant, _ReportParameter.EmpfaengerGln, _ReportParameter.DateiNr)
            };
        }

        protected override IEnumerable<ExportAuswertungsdaten> _GruppiereExportdatenNachFiliale()
        {
            // Example: rows (A,B,d1), (A,B,d1) and (A,C,d1) form two groups, and the first row of
            // each stands for its group.
            var gruppierteDaten = (from c in _ReportParameter.Exportdaten group c by new {c.GlnFiliale, c.GlnFiliale2, c.BuchungsDatum} into x select x.First());
            // Count runs the deferred query once here; the returned query runs again whenever the
            // caller enumerates it.
            _NachrichtenAnzahl = gruppierteDaten.Count();
            return gruppierteDaten;
        }

        protected override IEnumerable<ExportAuswertungsdaten> _HoleExportdatenFuerFiliale(
            ExportAuswertungsdaten exportdaten)
        {
            return _ReportParameter.Exportdaten.Where(x => x.GlnFiliale == exportdaten.GlnFiliale && x.GlnFiliale2 == exportdaten.GlnFiliale2 && x.BuchungsDatum == exportdaten.BuchungsDatum);
        }

        protected override void _ErstelleFuss()
        {
            // The trailer pairs the message count with the same file number that the UNB header
            // uses.
            _Segmente.Add(new UnzSegment(_NachrichtenAnzahl, _ReportParameter.DateiNr.ToString(CultureInfo.InvariantCulture)));
        }
    }
}

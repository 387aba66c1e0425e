using System.Collections.Generic;
using ElvoNex.Implementationen.Edifact;

namespace ElvoNex.Implementationen.Exporte.BRINENEX.InventoryReport
{
    /// <summary>
    /// Inventory report for BRINENEX. The interchange header is UNA plus UNB, and a
    /// NachrichtenErsteller is created lazily unless one is injected.
    /// </summary>
    public class Report : InvRpt
    {
        private INachrichtenErsteller _NachrichtenErsteller;

        public override INachrichtenErsteller NachrichtenErsteller
        {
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
    }
}

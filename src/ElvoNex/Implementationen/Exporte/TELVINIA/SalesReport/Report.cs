/*
 * Concrete sales report that supplies the default message creator and the interchange header
 * segments.
 */
using System.Collections.Generic;

namespace ElvoNex.Implementationen.Exporte.TELVINIA.SalesReport
{
    public class Report : SlsRpt
    {
        private INachrichtenErsteller _NachrichtenErsteller;

        public override INachrichtenErsteller NachrichtenErsteller
        {
            // Created on first read unless a creator was injected through the setter, then reused
            // for every daily and current message.
            get { return _NachrichtenErsteller ?? (_NachrichtenErsteller  = new NachrichtenErsteller()); }
            set { _NachrichtenErsteller = value; }
        }

        protected override void _ErstelleKopf()
        {
            // A new list on each call starts every file fresh. The UNB names the Mandant as sender
            // and the Lieferant as recipient, together with the file number. Its timestamp is read
            // when the segment is turned into text.
            _Segmente = new List<Segment>
                            {
                                new UnaSegment(),
                                new UnbSegment(_ReportParameter.Mandant, _ReportParameter.Lieferant, _ReportParameter.DateiNr)
                            };
        }
    }
}

/*
 * Serializes the record's quantity as a sales quantity segment with qualifier 153 and unit PCE;
 * the value is copied when the segment is created.
 */
using System;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte.TELVINIA.SalesReport
{
    public class QtySegment : Segment
    {
        private readonly int _Menge;
        public QtySegment(ExportAuswertungsdaten buchung)
        {
            _Menge = buchung.Menge;
        }

        public override string ToString()
        {
            return String.Format("QTY+153:{0}:PCE'", _Menge);
        }
    }
}

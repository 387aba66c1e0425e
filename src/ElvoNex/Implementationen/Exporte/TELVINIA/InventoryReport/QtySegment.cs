/*
 * Serializes the record's quantity as an inventory quantity segment with qualifier 145 and unit
 * PCE; the value is copied when the segment is created.
 */
using System;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte.TELVINIA.InventoryReport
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
            return String.Format("QTY+145:{0}:PCE'", _Menge);
        }
    }
}

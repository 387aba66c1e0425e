/*
 * Renders one booking's quantity with qualifier 156 and unit PCE; for example, Menge 12 gives
 * QTY+156:12:PCE'.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte.BRINENEX.InventoryUReport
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
            return string.Format("QTY+156:{0}:PCE'", _Menge);
        }
    }
}

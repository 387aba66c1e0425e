/*
 * Renders a sales quantity with qualifier 153 and unit PCE, for example QTY+153:5:PCE'; a negative
 * Menge keeps its minus sign.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte.BRINENEX.SalesReport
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
            return string.Format("QTY+153:{0}:PCE'", _Menge);
        }
    }
}

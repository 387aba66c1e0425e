/*
 * Renders an INVRPT D.96A EAN004 message header; for example, number "3" gives
 * UNH+3+INVRPT:D:96A:UN:EAN004'.
 */
namespace ElvoNex.Implementationen.Exporte.BRINENEX.InventoryUReport
{
    public class UnhSegment : Segment
    {
        private readonly string _NachrichtenNummer;

        public UnhSegment(string nachrichtenNummer)
        {
            _NachrichtenNummer = nachrichtenNummer;
        }

        public override string ToString()
        {
            return string.Format("UNH+{0}+INVRPT:D:96A:UN:EAN004'", _NachrichtenNummer);
        }
    }
}

/*
 * Renders an SLSRPT D.96A EAN007 message header; for example, number "1" gives
 * UNH+1+SLSRPT:D:96A:UN:EAN007'.
 */
namespace ElvoNex.Implementationen.Exporte.TELVINIA.SalesReport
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
            return string.Format("UNH+{0}+SLSRPT:D:96A:UN:EAN007'", _NachrichtenNummer);
        }
    }
}

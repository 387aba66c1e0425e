/*
 * Message header segment carrying the message number followed by the fixed identifier
 * INVRPT:D:96A:UN:EAN007.
 */
using System;

namespace ElvoNex.Implementationen.Exporte.TELVINIA.InventoryReport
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
            // The number is inserted as given, without ErsetzeSonderzeichen.
            return String.Format("UNH+{0}+INVRPT:D:96A:UN:EAN007'", _NachrichtenNummer);
        }
    }
}

using System;
using System.Globalization;

namespace ElvoNex.Implementationen.Exporte.TELVINIA.InventoryReport
{
    public class UnbSegment : Segment
    {
        private readonly string _SenderGln;
        private readonly string _EmpfaengerGln;
        private readonly int _DateiNr;

        public UnbSegment(string senderGln, string empfaengerGln, int dateiNr)
        {
            _SenderGln = senderGln;
            _EmpfaengerGln = empfaengerGln;
            _DateiNr = dateiNr;
        }

        /// <summary>
        /// Public and replaceable so tests can fix the clock. It is read once, so date and time
        /// come from the same instant.
        /// </summary>
        public static Func<DateTime> _AktuellesDatum = () => DateTime.Now;

        public override string ToString()
        {
            // Sender and recipient GLNs are inserted unescaped and tagged with qualifier 14; the
            // file number is the interchange reference that UNZ repeats.
            var jetzt = _AktuellesDatum();
            return String.Format("UNB+UNOA:3+{0}:14+{1}:14+{2}:{3}+{4}'", _SenderGln, _EmpfaengerGln, jetzt.ToString("yyMMdd"), jetzt.ToString("HHmm"), _DateiNr.ToString(CultureInfo.InvariantCulture));
        }
    }
}

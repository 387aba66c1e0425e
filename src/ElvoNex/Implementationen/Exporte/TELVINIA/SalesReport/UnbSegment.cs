using System;
using System.Globalization;

namespace ElvoNex.Implementationen.Exporte.TELVINIA.SalesReport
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
        /// Replaceable so tests can fix the clock. It is read once, so date and time come from the
        /// same instant.
        /// </summary>
        public static Func<DateTime> AktuellesDatum = () => DateTime.Now;

        public override string ToString()
        {
            var jetzt = AktuellesDatum();
            return String.Format("UNB+UNOA:3+{0}:14+{1}:14+{2}:{3}+{4}'", _SenderGln, _EmpfaengerGln, jetzt.ToString("yyMMdd"), jetzt.ToString("HHmm"), _DateiNr.ToString(CultureInfo.InvariantCulture));
        }
    }
}

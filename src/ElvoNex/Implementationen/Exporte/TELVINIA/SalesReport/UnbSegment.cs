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
        /// Replaceable so tests can fix the clock. It is read twice, so a minute boundary between
        /// the date and time calls can produce mismatched values.
        /// </summary>
        public static Func<DateTime> AktuellesDatum = () => DateTime.Now;

        public override string ToString()
        {
            return String.Format("UNB+UNOA:3+{0}:14+{1}:14+{2}:{3}+{4}'", _SenderGln, _EmpfaengerGln, AktuellesDatum().ToString("yyMMdd"), AktuellesDatum().ToString("HHmm"), _DateiNr.ToString(CultureInfo.InvariantCulture));
        }
    }
}

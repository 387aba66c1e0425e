using System;
using System.Globalization;

namespace ElvoNex.Implementationen.Exporte.BRINENEX.SalesReport
{
    /// <summary>
    /// The EDIFACT interchange header with syntax UNOA version 2. Sender and receiver are qualified
    /// with code 14.
    /// </summary>
    public class UnbSegment : Segment
    {
        private readonly string _SenderGln;
        private readonly string _EmpfaengerGln;
        private readonly int _DateiNr;

        // ReSharper disable once InconsistentNaming
        public static Func<DateTime> AktuellesDatum = () => DateTime.Now;

        public UnbSegment(string senderGln, string empfaengerGln, int dateiNr)
        {
            _SenderGln = senderGln;
            _EmpfaengerGln = empfaengerGln;
            _DateiNr = dateiNr;
        }

        /// <summary>
        /// The clock is read once, so date and time come from the same instant.
        /// </summary>
        public override string ToString()
        {
            var jetzt = AktuellesDatum();
            return $"UNB+UNOA:2+{_SenderGln}:14+{_EmpfaengerGln}:14+{jetzt:yyMMdd}:{jetzt:HHmm}+{_DateiNr.ToString(CultureInfo.InvariantCulture)}'";
        }
    }
}

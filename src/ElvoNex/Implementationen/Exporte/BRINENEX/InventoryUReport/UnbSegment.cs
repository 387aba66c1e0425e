using System;
using System.Globalization;

namespace ElvoNex.Implementationen.Exporte.BRINENEX.InventoryUReport
{
    /// <summary>
    /// The clock is a replaceable delegate so the time can be fixed. It is read once, so date and
    /// time come from the same instant.
    /// </summary>
    public class UnbSegment : Segment
    {
        private readonly string _SenderGln;
        private readonly string _EmpfaengerGln;
        private readonly int _DateiNr;
        internal protected static Func<DateTime> _AktuellesDatum = () => DateTime.Now;

        public UnbSegment(string senderGln, string empfaengerGln, int dateiNr)
        {
            _SenderGln = senderGln;
            _EmpfaengerGln = empfaengerGln;
            _DateiNr = dateiNr;
        }

        public override string ToString()
        {
            var jetzt = _AktuellesDatum();
            return string.Format("UNB+UNOC:2+{0}:14+{1}:14+{2}:{3}+{4}'", _SenderGln, _EmpfaengerGln, jetzt.ToString("yyMMdd"), jetzt.ToString("HHmm"), _DateiNr.ToString(CultureInfo.InvariantCulture));
        }
    }
}

using System;
using System.Globalization;

namespace ElvoNex.Implementationen.Exporte.BRINENEX.InventoryUReport
{
    /// <summary>
    /// The clock is a replaceable delegate so the time can be fixed. It is read twice, so date and
    /// time can straddle midnight.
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
            return string.Format("UNB+UNOC:2+{0}:14+{1}:14+{2}:{3}+{4}'", _SenderGln, _EmpfaengerGln, _AktuellesDatum().ToString("yyMMdd"), _AktuellesDatum().ToString("HHmm"), _DateiNr.ToString(CultureInfo.InvariantCulture));
        }
    }
}

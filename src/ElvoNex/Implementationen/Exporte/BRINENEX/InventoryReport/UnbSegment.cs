using System;
using System.Globalization;

namespace ElvoNex.Implementationen.Exporte.BRINENEX.InventoryReport
{
	/// <summary>
	/// Beginn des Interchanges
	/// </summary>
	public class UnbSegment : Segment
	{
		private readonly string _SenderGln;
		private readonly string _EmpfaengerGln;
		private readonly int _DateiNr;

		/// <summary>
		/// Can be replaced in tests to pin the clock. It is read once, so date and time come from
		/// the same instant.
		/// </summary>
		protected internal static Func<DateTime> _AktuellesDatum = () => DateTime.Now;

		public UnbSegment(string senderGln, string empfaengerGln, int dateiNr)
		{
			_SenderGln = senderGln;
			_EmpfaengerGln = empfaengerGln;
			_DateiNr = dateiNr;
		}

		public override string ToString()
		{
			// Example: at 14:05 on 3 March 2024 this writes "240303:1405". The file number is
			// culture-invariant so it never contains group separators.
			var jetzt = _AktuellesDatum();
			return string.Format("UNB+UNOA:2+{0}:14+{1}:14+{2}:{3}+{4}'", 
				_SenderGln, 
				_EmpfaengerGln, 
				jetzt.ToString("yyMMdd"),
				jetzt.ToString("HHmm"),
				_DateiNr.ToString(CultureInfo.InvariantCulture)
				);
		}
	}
}

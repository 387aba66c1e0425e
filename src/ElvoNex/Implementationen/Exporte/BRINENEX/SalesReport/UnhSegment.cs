/*
 * Writes the message header for a sales report: the given message number, then the SLSRPT
 * message-type identifier and the segment terminator.
 */
namespace ElvoNex.Implementationen.Exporte.BRINENEX.SalesReport
{
	/// <summary>
	/// Beginn der Nachricht
	/// </summary>
	public class UnhSegment : Segment
	{
		private readonly string _NachrichtenNummer;

		public UnhSegment(string nachrichtenNummer)
		{
			_NachrichtenNummer = nachrichtenNummer;
		}

		public override string ToString()
		{
			return string.Format("UNH+{0}+SLSRPT:D:96A:UN:EAN004'", _NachrichtenNummer);
		}
	}
}

/*
 * Writes the message header for an inventory report: the given message number, then the INVRPT
 * message-type identifier and the segment terminator.
 */
namespace ElvoNex.Implementationen.Exporte.BRINENEX.InventoryReport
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
			return string.Format("UNH+{0}+INVRPT:D:96A:UN:EAN004'", _NachrichtenNummer);
		}
	}
}

/*
 * Writes the message trailer from a segment count and a message number, both already strings. The
 * count is not computed here, so the caller must supply it.
 */
namespace ElvoNex.Implementationen.Exporte
{
	/// <summary>
	/// Ende der Nachricht
	/// </summary>
	public class UntSegment : Segment
	{
		private readonly string _SegmentAnzahl;
		private readonly string _NachrichtenNummer;

		public UntSegment(string segmentanzahl, string nachrichtennr)
		{
			_SegmentAnzahl = segmentanzahl;
			_NachrichtenNummer = nachrichtennr;
		}

		public override string ToString()
		{
			return string.Format("UNT+{0}+{1}'", _SegmentAnzahl, _NachrichtenNummer);
		}
	}
}

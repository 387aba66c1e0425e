namespace ElvoNex.Implementationen.Exporte
{
	/// <summary>
	/// Das optionale UNA-Segment ist auf einer separaten Nachrichtenzeile am Anfang des Interchanges zu stellen, wenn ein anderer Service-Schlüssel verwendet werden
	/// soll, als der in der Syntax-Regel festgelegte (Doppelpunkt ':').
	/// </summary>
	public class UnaSegment : Segment
	{
		public override string ToString()
		{
			// The separators defined here (":", "+", ".", "?", "'") are the ones every other
			// segment in this export uses.
			return "UNA:+.? '";
		}
	}
}

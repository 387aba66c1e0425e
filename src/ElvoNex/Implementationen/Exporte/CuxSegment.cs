namespace ElvoNex.Implementationen.Exporte
{
	/// <summary>
	/// Nachricht der verwendeten Währung im Header
	/// </summary>
	public class CuxSegment : Segment
	{
		private readonly string _Hauswaehrung;

		public CuxSegment(string hauswaehrung)
		{
			_Hauswaehrung = hauswaehrung;
		}

		public override string ToString()
		{
			// Writes the given currency code unchecked, for example "EUR" gives "CUX+2:EUR:10'".
			return string.Format("CUX+2:{0}:10'", _Hauswaehrung);
		}
	}
}

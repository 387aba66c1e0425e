/*
 * Writes the interchange trailer with a fixed count of 1, followed by the file number.
 */
namespace ElvoNex.Implementationen.Exporte
{
	/// <summary>
	/// Ende des Interchanges
	/// </summary>
	public class UnzSegment : Segment
	{
		private readonly string _Dateinr;

		public UnzSegment(string dateiNr)
		{
			_Dateinr = dateiNr;
		}

		public override string ToString()
		{
			return string.Format("UNZ+1+{0}'", _Dateinr);
		}
	}
}

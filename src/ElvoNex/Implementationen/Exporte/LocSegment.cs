namespace ElvoNex.Implementationen.Exporte
{
	/// <summary>
	/// Enthält die GLN der verkaufenden Filiale und wird später in der RSM auf den verschiedenen Berichts-Ebenen verwendet
	/// </summary>
	public class LocSegment : Segment
	{
		private readonly string _FilialGln;

		public LocSegment(string filialeGln)
		{
			_FilialGln = filialeGln;
		}

		public override string ToString()
		{
			// The branch GLN goes out unchecked; qualifier 162 and the trailing "::9" are fixed.
			return string.Format("LOC+162+{0}::9'", _FilialGln);
		}
	}
}

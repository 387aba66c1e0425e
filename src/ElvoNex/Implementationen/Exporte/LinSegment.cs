/*
 * Writes a LIN item segment from a running counter, an action code set through the write-only
 * Aktion property, and the booking's EAN. If Aktion is never set, its field stays empty.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte
{
	/// <summary>
	/// Enthält die EAN-Artikelnummer
	/// </summary>
	public class LinSegment : Segment
	{
		private readonly string _Ean;
		private readonly int _Zaehler;
		private string _Aktion;

		public string Aktion
		{
			set { _Aktion = value; }
		}

		public LinSegment(ExportAuswertungsdaten buchung, int zaehler)
		{
			_Ean = buchung.Ean;
			_Zaehler = zaehler;
		}

		public override string ToString()
		{
			return string.Format("LIN+{0}+{1}+{2}:EN'", _Zaehler, _Aktion, _Ean);
		}
	}
}

using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte.BRINENEX.InventoryReport
{
	/// <summary>
	/// Ein QTY-Segment steht unter einem LIN-Segment und gibt die Menge vor,
	/// die in der unter diesem LIN-Segment im Nachrichten-Body angegebenen Artikelmenge angegeben ist
	/// </summary>
	public class QtySegment : Segment
	{
		private readonly int _Menge;

		public QtySegment(ExportAuswertungsdaten buchung)
		{
			_Menge = buchung.Menge;
		}

		public override string ToString()
		{
			// Writes the quantity as an integer in pieces (PCE), taken unchanged from the booking;
			// a negative amount is written with its sign.
			return string.Format("QTY+146:{0}:PCE'", _Menge);
		}
	}
}

using System;

namespace ElvoNex.Implementationen.Exporte
{
	/// <summary>
	/// Das RFF-Segment enthält die eindeutige Nachrichten&#8211;Referenznummer der Nachricht. Nachrichten-Referenznummern müssen grundsätzlich eindeutig sein.
	/// Das bedeutet, sie müssen pro Partner und pro Transaktionstyp von anderen Nachrichten bis zu dem Tag, an dem das letzte Kalenderjahr endet,
	/// unterscheidbar bleiben. Die Verwendung eines lückenlosen Zählers mit größter Sorgfalt ist empfohlen. Obwohl eine lückenlose Zählung nicht notwendig ist,
	/// wird es im Falle von Unstimmigkeiten einfacher sein mit lückenlosen Nummern zu arbeiten. Jedoch werden Zuordnungsprobleme in allen Fällen entstehen,
	/// wenn ein Partner eine doppelte Nummer erstellt.
	/// Dieses Segment muss im Informationspaket Verkauf verwendet werden, um Einzelbelege oder Betrachtungen eines Zeitraums zu identifizieren.
	/// </summary>
	public class RffSegment : Segment
	{
		private readonly string _Nummer;
		private readonly RffTyp _Typ;

		public RffSegment(string nummer, RffTyp typ)
		{
			_Nummer = nummer;
			_Typ = typ;
		}

		public override string ToString()
		{
			switch (_Typ)
			{
				case RffTyp.Cr:
					// CR and TN are the only qualifiers. The number is written unchecked, so
					// keeping it unique is up to the caller.
					return string.Format("RFF+CR:{0}'", _Nummer);
				case RffTyp.Tn:
					return string.Format("RFF+TN:{0}'", _Nummer);
				default:
					// Thrown when a new RffTyp value is added without a matching case.
					throw new ArgumentOutOfRangeException("RffTyp");
			}
		}
	}
}

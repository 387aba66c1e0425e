using System.Collections.Generic;

namespace ElvoNex.Implementationen.Exporte.BRINENEX.SalesReport
{
	public class Report : SlsRpt
	{
		private INachrichtenErsteller _NachrichtenErsteller;

		/// <summary>
		/// In der Property wird beim ersten Zugriff eine Instanz  der Klasse NachrichtenErsteller erzeugt.
		/// </summary>
		public override INachrichtenErsteller NachrichtenErsteller
		{
			// Created lazily so that tests can inject their own creator through the setter before
			// first use.
			get { return _NachrichtenErsteller ?? (_NachrichtenErsteller = new NachrichtenErsteller()); }
			set { _NachrichtenErsteller = value; }
		}

		protected override void _ErstelleKopf()
		{
			// The header always starts with UNA and then UNB. The message-level segments are added
			// to this list later.
			_Segmente = new List<Segment>
			{
				new UnaSegment(),
				new UnbSegment(_ReportParameter.Mandant, _ReportParameter.EmpfaengerGln, _ReportParameter.DateiNr)
			};
		}
	}
}

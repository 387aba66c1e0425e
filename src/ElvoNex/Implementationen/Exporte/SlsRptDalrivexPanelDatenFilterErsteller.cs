/*
 * Builds filter criteria for sales-report panel data. The simple overload applies the given
 * operator to bkor_nummer as an SQL criterion. The overloads for an end date and for past days
 * return empty lists, so callers get no restriction from them.
 * ErstelleFilterInklVollstaendigerFurnituren nests two parts in one SQL group: a C# criterion for
 * bkor_nummer greater than the given number, and a group of SQL conditions for stock type F booked
 * after a fixed start date.
 */
using System;
using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte
{
	public class SlsRptDalrivexPanelDatenFilterErsteller : ISlsRptDalrivexPanelDatenFilterErsteller
	{
		private const string _BestandsartFurnituren = "F";
		/// <summary>
		/// Lower bound for the furniture condition; only bookings with bkor_budat after this date
		/// pass it.
		/// </summary>
		private readonly DateTime _StartDatumFurnituren = new DateTime(2015, 1, 1);

		public List<Filterkriterium> ErstelleFilterFuer(DateTime zeitraumBis)
		{
			// No criteria at all; the given date is not used.
			return new List<Filterkriterium>();
		}

		public List<Filterkriterium> ErstelleFilterFuer(ServerParameter parameter, string filterOperator, int bkorNummer)
		{
			return Filterkriterium.FilterkriterienFuer(Filtertyp.Sql, filterOperator, "bkor_nummer", bkorNummer);
		}

		public List<Filterkriterium> ErstelleFilterFuerZurueckliegendeTage(ServerParameter parameter, IList<DalrivexPanelDaten> buchungen, int bkorNummerBis, DateTime exloZeitraumBis)
		{
			// Also returns no criteria; the bookings, the booking number and the date are ignored.
			return new List<Filterkriterium>();
		}

		public List<Filterkriterium> ErstelleFilterInklVollstaendigerFurnituren(ServerParameter parameter, int bkorNummer)
		{
			// A single outer criterion whose FilterListe holds both parts.
			return new List<Filterkriterium> { _ErstelleFilterInklVollstaendigerFurnituren(parameter, bkorNummer) };
		}

		private Filterkriterium _ErstelleFilterInklVollstaendigerFurnituren(ServerParameter parameter, int bkorNummer)
		{
			return new Filterkriterium
				       {
					       Filtertyp = Filtertyp.Sql,
					       FilterListe = new List<Filterkriterium>
						                     {
							                     _ErstelleFilterFuerBkorNummer(bkorNummer),
							                     _ErstelleFilterFuerVollstaendigeFurnituren()
						                     }
				       };
		}

		private Filterkriterium _ErstelleFilterFuerBkorNummer(int bkorNummer)
		{
			// Strictly greater, so the booking with exactly bkorNummer itself is excluded.
			return Filterkriterium.FilterkriteriumFuer(Filtertyp.CSharp, Operator.GroesserAls, "bkor_nummer", bkorNummer);
		}

		private Filterkriterium _ErstelleFilterFuerVollstaendigeFurnituren()
		{
			// The stock-type and date conditions sit together in one nested group under a C#
			// filter type.
			return new Filterkriterium
				       {
					       Filtertyp = Filtertyp.CSharp,
					       FilterListe = new List<Filterkriterium>
						                     {
							                     Filterkriterium.FilterkriteriumFuer(Filtertyp.Sql, Operator.Gleich, "bkor_bestandsart", _BestandsartFurnituren),
							                     Filterkriterium.FilterkriteriumFuer(Filtertyp.Sql, Operator.GroesserAls, "bkor_budat", _StartDatumFurnituren)
						                     }
				       };
		}
	}
}

/*
 * Checks and completes the general-ledger (FIBU) account assignments for a set of selected daily
 * closing reports. Each public call first stores the server parameters and reports in instance
 * fields, which every helper then reads. The helpers build nested filter trees per report, fetch
 * account rows for cost centres, sales tax, sales and free payment types through the mapper, and
 * merge and sort them. Rows that lack an account (or a cost centre, where one is required) and do
 * not yet exist in storage are marked new and saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.ServiceModel;
using ElvoNex.Datenzugriff;
using ElvoNex.Implementationen.Exporte.Interfaces;
using GlobaleDefinitionen;
using GlobaleDefinitionen.Extensions;
using Implementationen;

namespace ElvoNex.Implementationen.Exporte.Implementationen.Fibu.Standard
{
	/// <summary>
	/// Service implementation whose helpers depend on the two fields set by _PruefeParameter, so
	/// each public method must call it before any other step.
	/// </summary>
	public class FibuKontoImplementation : ImplementationenBasis<FibuKonto, IFibuKontoMapper>, IFibuKontoService
	{
		/// <summary>
		/// The parameterless constructor creates the export mapper, so queries and saves go through
		/// ElvoNex.Implementationen.Exporte.Mapper.FibuKontoMapper.
		/// </summary>
		public FibuKontoImplementation() : base(new ElvoNex.Implementationen.Exporte.Mapper.FibuKontoMapper()) { }
		public FibuKontoImplementation(IFibuKontoMapper mapper) : base(mapper) { }
		public FibuKontoImplementation(IFibuKontoMapper mapper, IDbSessionFactory sessionFactory) : base(mapper, sessionFactory) { }

		#region Felder
		/// <summary>
		/// Holds the parameters of the most recent public call; the filter builders take the
		/// Mandant from it, and saving and logging also use it.
		/// </summary>
		private ServerParameter _ServerParameter;
		/// <summary>
		/// Holds the reports of the most recent public call; every filter builder derives one or
		/// more nested criteria from this list.
		/// </summary>
		private IList<Tagesabschluss> _AusgewaehlteTagesberichte;
		#endregion

		#region öffentliche Methoden

		[OperationBehavior(Impersonation = ImpersonationOption.Allowed)]
		public Ergebnis<bool> SindAlleKontenVollstaendigEingetragen(ServerParameter serverParameter, IList<Tagesabschluss> ausgewaehlteTagesberichte)
		{
			// Runs outside the try block, so a null argument throws ArgumentNullException to the
			// caller instead of becoming an Ergebnis.
			_PruefeParameter(serverParameter, ausgewaehlteTagesberichte);

			try
			{
				var alleKonten = _HoleAlleKontenFuerTagesberichte();
				var fehlendeKonten = _ErmittleFehlendeFibuKonten(alleKonten);
				// Erfolg(true) means every account is complete; Erfolg(false) further down means
				// incomplete accounts were found and new ones were stored or already existed.
				if (!fehlendeKonten.HatElemente())
				{
					return Ergebnis<bool>.Erfolg(true);
				}

				if (!_LegeNeueFibuKontenAn(fehlendeKonten))
				{
					return Ergebnis<bool>.Fehlschlag(_Uebersetze(serverParameter.Sprache, "VorgangFehlgeschlagen"), false);
				}

				return Ergebnis<bool>.Erfolg(false);
			}
			catch (Exception ex)
			{
				LogSchreiber.SchreibeLogEintrag(LogLevel.Error, "Fehler bei der Prüfung der FIBU-Konten für Tagesberichte", serverParameter.UserId, "FibuKontoService", ex);
				return Ergebnis<bool>.UnerwarteterFehler(_Uebersetze(serverParameter.Sprache, "VorgangFehlgeschlagen"));
			}
		}

		[OperationBehavior(Impersonation = ImpersonationOption.Allowed)]
		public Ergebnis<IList<FibuKonto>> HoleAlleKontenFuerTagesberichte(ServerParameter serverParameter, IList<Tagesabschluss> ausgewaehlteTagesberichte)
		{
			// Unlike the check above, this method always attempts to create missing accounts and
			// then returns the full merged list.
			_PruefeParameter(serverParameter, ausgewaehlteTagesberichte);

			try
			{
				var alleKonten = _HoleAlleKontenFuerTagesberichte();
				var fehlendeKonten = _ErmittleFehlendeFibuKonten(alleKonten);
				if (!_LegeNeueFibuKontenAn(fehlendeKonten))
				{
					return Ergebnis<IList<FibuKonto>>.Fehlschlag(_Uebersetze(serverParameter.Sprache, "VorgangFehlgeschlagen"), null);
				}

				// An empty merged list is reported as a failure, not as an empty success.
				return alleKonten.Any() ?
					Ergebnis<IList<FibuKonto>>.Erfolg(alleKonten) :
					Ergebnis<IList<FibuKonto>>.Fehlschlag(_Uebersetze(serverParameter.Sprache, "VorgangFehlgeschlagen"), null);
			}
			catch (Exception ex)
			{
				return _BehandleTypedException<IList<FibuKonto>>(serverParameter, ex);
			}
		}
		#endregion

		#region Hilfsmethoden

		/// <summary>
		/// Union drops entries that compare equal between the cost-centre and account sets. The
		/// result is sorted by PosArt, then Art, MwstTyp and Buchungstext.
		/// </summary>
		private IList<FibuKonto> _HoleAlleKontenFuerTagesberichte()
		{
			var kostenstellen = _ErmittleKostenstellenFuerTagesberichte();
			var alleKonten = _ErmittleKontenFuerTagesberichte();

			return kostenstellen.Union(alleKonten)
			.OrderBy(f => f.PosArt)
			.ThenBy(f => f.Art)
			.ThenBy(f => f.MwstTyp)
			.ThenBy(f => f.Buchungstext)
			.ToList();
		}

		private IEnumerable<FibuKonto> _ErmittleKostenstellenFuerTagesberichte()
		{
			var filter = _ErstelleFilterFuerKostenstellen();
			var kostenstellen = Mapper.ErmittleKostenstellenFuerTagesberichte(_ServerParameter, filter);
			// A null result from the mapper is replaced by an empty list so that Union never
			// receives null; the three account helpers below do the same.
			return kostenstellen ?? new List<FibuKonto>();
		}

		private IEnumerable<FibuKonto> _ErmittleKontenFuerTagesberichte()
		{
			var kontenAusUmsatzsteuer = _ErmittleKontenAusUmsatzsteuer();
			var kontenAusUmsatz = _ErmittleKontenAusUmsatz();
			var kontenAusFreienZahlungsarten = _ErmittleKontenAusFreienZahlungsarten();

			// Merges the three sources, drops null entries, and sorts them with the same keys as
			// the cost-centre merge.
			return kontenAusUmsatzsteuer
				.Union(kontenAusUmsatz)
				.Union(kontenAusFreienZahlungsarten)
				.Where(x => x != null)
				.ToList()
				.OrderBy(x => x.PosArt)
				.ThenBy(x => x.Art)
				.ThenBy(x => x.MwstTyp)
				.ThenBy(x => x.Buchungstext)
				.ToList();
		}

		private IEnumerable<FibuKonto> _ErmittleKontenAusFreienZahlungsarten()
		{
			var filter = _ErstelleFilterFuerFreieZahlungsarten();
			var fibuKonten = Mapper.ErmittleKontenAusFreienZahlungsarten(_ServerParameter, filter);
			return fibuKonten ?? new List<FibuKonto>();
		}

		private IEnumerable<FibuKonto> _ErmittleKontenAusUmsatzsteuer()
		{
			var filter = _ErstelleFilterFuerUmsatzsteuer();
			var fibuKonten = Mapper.ErmittleKontenAusUmsatzsteuerTagesberichte(_ServerParameter, filter);
			return fibuKonten ?? new List<FibuKonto>();
		}

		private IEnumerable<FibuKonto> _ErmittleKontenAusUmsatz()
		{
			var filter = _ErstelleFilterFuerUmsatz();
			var fibuKonten = Mapper.ErmittleKontenAusUmsatzTagesberichte(_ServerParameter, filter);
			return fibuKonten ?? new List<FibuKonto>();
		}

		private IList<Filterkriterium> _ErstelleFilterFuerFreieZahlungsarten()
		{
			// Groups the reports by branch and register. Reports (fili 1, kasse 2, kast 10), (1,
			// 2, 11) and (1, 3, 10) yield two groups: (1, 2) with kast keys "10, 11" and (1, 3)
			// with "10".
			var alleGruppierungen = (from p in _AusgewaehlteTagesberichte
				group p by new { p.Keyfili, p.Kasse }
				into g
				select g)
				.ToList();

			var hauptFilter = Filterkriterium.FilterkriteriumFuer<Kasb>(Filtertyp.Alle, Operator.Gleich, kasb => kasb.kasb_mandant, _ServerParameter.Mandant);
			hauptFilter.FilterListe = new List<Filterkriterium>();

			foreach (var gruppierung in alleGruppierungen)
			{
				// One Einzeln criterion is created per branch/register group. It matches the
				// Mandant, branch and register and uses SelectIn on the comma-joined kast keys of
				// that group.
				var filialKassenFilter = Filterkriterium.FilterkriteriumFuer<Kasb>(Filtertyp.Einzeln, Operator.Gleich, kasb => kasb.kasb_mandant, _ServerParameter.Mandant);
				filialKassenFilter.FilterListe = new List<Filterkriterium>
				{
					Filterkriterium.FilterkriteriumFuer<Kasb>(Filtertyp.Alle, Operator.Gleich, kasb => kasb.kasb_key_fili, gruppierung.Key.Keyfili),
					Filterkriterium.FilterkriteriumFuer<Kasb>(Filtertyp.Alle, Operator.Gleich, kasb => kasb.kasb_kasse, gruppierung.Key.Kasse),
					Filterkriterium.FilterkriteriumFuer<Kasb>(Filtertyp.Alle, Operator.SelectIn, kasb => kasb.kasb_key_kast, string.Join(", ", gruppierung.Select(x => x.KeyKast)))
				};

				hauptFilter.FilterListe.Add(filialKassenFilter);
			}

			return new List<Filterkriterium> { hauptFilter };
		}

		private IList<Filterkriterium> _ErstelleFilterFuerUmsatz()
		{
			// Restricts the posart column to the listed values and adds one Einzeln criterion per
			// report.
			return new List<Filterkriterium>
			{
				Filterkriterium.FilterkriteriumFuer<Kalv>(Filtertyp.Alle, Operator.SelectIn, v => v.kalv_posart, "4, 60"),
				new Filterkriterium
				{
					Filtertyp = Filtertyp.Alle,
					FilterListe = _AusgewaehlteTagesberichte.Select(_ErstelleFilterpositionFuerUmsatz).ToList()
				}
			};
		}

		private Filterkriterium _ErstelleFilterpositionFuerUmsatz(Tagesabschluss tb)
		{
			// Matches a single report by Mandant, branch, register and kast key; the sales-tax
			// criterion below has the same shape on the Kalu columns.
			return new Filterkriterium
			{
				Filtertyp = Filtertyp.Einzeln,
				FilterListe = new List<Filterkriterium>
				{
					Filterkriterium.FilterkriteriumFuer<Kalv>(Filtertyp.Alle, Operator.Gleich, v => v.kalv_mandant, _ServerParameter.Mandant),
					Filterkriterium.FilterkriteriumFuer<Kalv>(Filtertyp.Alle, Operator.Gleich, v => v.kalv_key_fili, tb.Keyfili),
					Filterkriterium.FilterkriteriumFuer<Kalv>(Filtertyp.Alle, Operator.Gleich, v => v.kalv_kasse, tb.Kasse),
					Filterkriterium.FilterkriteriumFuer<Kalv>(Filtertyp.Alle, Operator.Gleich, v => v.kalv_key_kast, tb.KeyKast)
				}
			};
		}

		private IList<Filterkriterium> _ErstelleFilterFuerUmsatzsteuer()
		{
			return new List<Filterkriterium>
			{
				new Filterkriterium
				{
					Filtertyp = Filtertyp.Alle,
					FilterListe = _AusgewaehlteTagesberichte.Select(_ErstelleFilterpositionFuerUmsatzsteuer).ToList()
				}
			};
		}

		private Filterkriterium _ErstelleFilterpositionFuerUmsatzsteuer(Tagesabschluss tb)
		{
			return new Filterkriterium
			{
				Filtertyp = Filtertyp.Einzeln,
				FilterListe = new List<Filterkriterium>
				{
					Filterkriterium.FilterkriteriumFuer<Kalu>(Filtertyp.Alle, Operator.Gleich, u => u.kalu_mandant, _ServerParameter.Mandant),
					Filterkriterium.FilterkriteriumFuer<Kalu>(Filtertyp.Alle, Operator.Gleich, u => u.kalu_key_fili, tb.Keyfili),
					Filterkriterium.FilterkriteriumFuer<Kalu>(Filtertyp.Alle, Operator.Gleich, u => u.kalu_kasse, tb.Kasse),
					Filterkriterium.FilterkriteriumFuer<Kalu>(Filtertyp.Alle, Operator.Gleich, u => u.kalu_key_kast, tb.KeyKast)
				}
			};
		}

        private IList<Filterkriterium> _ErstelleFilterFuerKostenstellen()
        {
            return new List<Filterkriterium>
            {
                new Filterkriterium
                {
                    Filtertyp = Filtertyp.Alle,
                    FilterListe = _AusgewaehlteTagesberichte.Select(_ErstelleFilterpositionenFuerKostenstellen).ToList()
                }
            };
        }

        /// <summary>
        /// Matches only Mandant, branch and register with no kast key, so reports that differ only
        /// in kast produce identical criteria.
        /// </summary>
        private Filterkriterium _ErstelleFilterpositionenFuerKostenstellen(Tagesabschluss tb)
        {
            return new Filterkriterium
            {
                Filtertyp = Filtertyp.Einzeln,
                FilterListe = new List<Filterkriterium>
                {
                    Filterkriterium.FilterkriteriumFuer<Kass>(Filtertyp.Alle, Operator.Gleich, k => k.kass_mandant, _ServerParameter.Mandant),
                    Filterkriterium.FilterkriteriumFuer<Kass>(Filtertyp.Alle, Operator.Gleich, k => k.kass_key_fili, tb.Keyfili),
                    Filterkriterium.FilterkriteriumFuer<Kass>(Filtertyp.Alle, Operator.Gleich, k => k.kass_kasse, tb.Kasse),
                }
            };
        }

        private IList<FibuKonto> _ErmittleFehlendeFibuKonten(IEnumerable<FibuKonto> fibuKonten)
        {
            return fibuKonten.Where(_KontoIstNichtVollstaendigEingetragen).ToList();
        }

        /// <summary>
        /// Cost-centre rows need both Konto and Kostenstelle; any other row needs only Konto. Null
        /// and empty strings both count as missing.
        /// </summary>
        private bool _KontoIstNichtVollstaendigEingetragen(FibuKonto fibuKonto)
		{
			if (fibuKonto.IstKostenstelle && (string.IsNullOrEmpty(fibuKonto.Konto) || string.IsNullOrEmpty(fibuKonto.Kostenstelle)))
			{
				return true;
			}

			if (!fibuKonto.IstKostenstelle && string.IsNullOrEmpty(fibuKonto.Konto))
			{
				return true;
			}

			return false;
		}

		private bool _LegeNeueFibuKontenAn(IList<FibuKonto> fehlendeKonten)
		{
			// Nothing to create counts as success, so callers receive true for an empty input.
			if (!fehlendeKonten.HatElemente())
			{
				return true;
			}

			var neueKonten = _ErmittleNeueFibuKonten(fehlendeKonten);
			if (!neueKonten.HatElemente())
			{
				return true;
			}

			// The mapper's current error messages are read directly after saving to decide whether
			// the save succeeded; on error they are logged and false is returned.
			SpeichereListe(_ServerParameter, neueKonten);
		    var fehlermeldung = Mapper.AktuelleFehlermeldungen;
			if (fehlermeldung.HatFehler())
			{
				LogSchreiber.SchreibeLogEintrag(LogLevel.Error, fehlermeldung.Fehlermeldungen.ToString(), _ServerParameter.UserId, "IPOS", null);
				return false;
			}

			return true;
		}

		private IList<FibuKonto> _ErmittleNeueFibuKonten(IEnumerable<FibuKonto> fehlendeKonten)
		{
			// Loads every stored account and compares each missing row against all of them, so the
			// cost grows with the product of both counts.
			var alleKonten = HoleAlle(_ServerParameter);

			var result = fehlendeKonten.Where(konto => !alleKonten.Any(x => _SindDieKontenGleich(konto, x))).ToList();
			if (!result.HatElemente())
			{
				return new List<FibuKonto>();
			}

			foreach (var konto in result)
			{
				// FibuKonto is a reference type, because assigning a member of a foreach variable
				// would not compile for a struct. The status change is therefore also visible in
				// the merged list that HoleAlleKontenFuerTagesberichte returns.
				konto.Status = ElementStatus.Neu;
			}

			return result;
		}
		/// <summary>
		/// Thirteen fields must match. Buchungstext is compared case-insensitively through ToUpper,
		/// which requires a non-null text on both sides. The other strings use ordinal
		/// string.Equals, where two nulls are equal.
		/// </summary>
		private bool _SindDieKontenGleich(FibuKonto left, FibuKonto right)
		{
		    if (left.FilialeNr == right.FilialeNr &&
		        string.Equals(left.Filiale, right.Filiale) &&
		        left.KasseNr == right.KasseNr &&
		        string.Equals(left.Kasse, right.Kasse) &&
		        string.Equals(left.Art, right.Art) &&
		        left.MwstTyp == right.MwstTyp &&
		        string.Equals(left.Buchungstext.ToUpper(), right.Buchungstext.ToUpper()) &&
		        string.Equals(left.Konto, right.Konto) &&
		        string.Equals(left.Kostenstelle, right.Kostenstelle) &&
		        left.IstKostenstelle.Equals(right.IstKostenstelle) &&
		        left.Mandant == right.Mandant &&
		        left.KeyFili == right.KeyFili &&
		        left.PosArt == right.PosArt)
		    {
		        return true;
		    }

		    return false;
		}

		private void _PruefeParameter(ServerParameter serverParameter, IList<Tagesabschluss> ausgewaehlteTagesberichte)
		{
			if (serverParameter == null)
			{
				throw new ArgumentNullException(nameof(serverParameter));
			}

			if (ausgewaehlteTagesberichte == null)
			{
				throw new ArgumentNullException(nameof(ausgewaehlteTagesberichte));
			}

			// Overwrites the shared fields, so they always reflect the latest call on this
			// instance.
			_ServerParameter = serverParameter;
			_AusgewaehlteTagesberichte = ausgewaehlteTagesberichte;
		}
		#endregion
	}
}

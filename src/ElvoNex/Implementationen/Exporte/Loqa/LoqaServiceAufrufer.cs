/*
 * Exports data to the Loqa REST service in one run. It reads the retailer id, token and base URL
 * from options 7000, 7001 and 7002 and fills a temporary helper table. It then walks a fixed list
 * of seven data finders: for each one it builds the send path, loads JSON strings and POSTs each
 * of them. Finders that also implement ILoqaLoeschDatenErmittler additionally load ids and send
 * one DELETE per id. Per-run state (options, paths, current JSON and delete lists, table name) is
 * held in instance fields that each call overwrites, so the steps in RufeDatenexportAuf must run
 * in their given order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElvoNex.Implementationen;
using ElvoNex.Tools;
using GlobaleDefinitionen;
using GlobaleDefinitionen.Extensions;
using Implementationen;

namespace ElvoNex.Implementationen.Exporte.Loqa
{
    public class LoqaServiceAufrufer : ILoqaServiceAufrufer
    {
        private readonly ILoqaUrlProvider _LoqaUrlProvider;
        private readonly IRestWrapper _RestWrapper;
        private readonly IOptiService _OptiService;
        private readonly IHilfsTabellenErsteller _LoqaHilfsTabellenErsteller;

        /// <summary>
        /// The order of this list is the export order; it is built once in the constructor and
        /// reused on every run.
        /// </summary>
        protected IList<ILoqaDatenErmittler> _LoqaDatenErmittlerListe;
        private ServerParameter _ServerParameter;
        /// <summary>
        /// Lower bound for changed data, passed to the finders, the delete finders and the helper
        /// table.
        /// </summary>
        private DateTime _LetzteAusfuehrung;
        private IList<Opti> _Optionen;

        private string _BasisUrl;
        /// <summary>
        /// Send and delete paths of the finder currently being processed; _ErstelleTeilUrls resets
        /// both for every finder.
        /// </summary>
        private string _TeilUrlSenden;
        private string _TeilUrlLoeschen;
        /// <summary>
        /// JSON bodies and ids of the current finder; each finder replaces these lists instead of
        /// appending to them.
        /// </summary>
        private IList<string> _JsonObjektListe;
        private IList<string> _LoeschListe;

        private string _RetailerId;
        private string _Token;

        /// <summary>
        /// Handed to every finder; it is set only when the helper table was filled without errors.
        /// </summary>
        private string _TempTabelleName;


        public LoqaServiceAufrufer() : this(new LoqaUrlProvider(), new RestWrapper(), new OptiImplementation(), new HilfsTabellenErsteller())
        {
        }

        public LoqaServiceAufrufer(ILoqaUrlProvider loqaUrlProvider, IRestWrapper restWrapper, IOptiService optiService, IHilfsTabellenErsteller loqaHilfsTabellenErsteller)
        {
            _LoqaUrlProvider = loqaUrlProvider;
            _RestWrapper = restWrapper;
            _OptiService = optiService;
            _FuelleServiceListe();
            _LoqaHilfsTabellenErsteller = loqaHilfsTabellenErsteller;
        }

        private void _FuelleServiceListe()
        {
            _LoqaDatenErmittlerListe = new List<ILoqaDatenErmittler>()
            {
                new LoqaArtikelStammdatenErmittler(),
                new LoqaFilialStammdatenErmittler(),
                new LoqaLieferantStammdatenErmittler(),
                new LoqaWarengruppenErmittler(),
                new LoqaPreisinformationenErmittler(),
                new LoqaPersonalStammdatenErmittler(),
                new LoqaBestandsinformationenErmittler()
            };
        }

        /// <summary>
        /// Options must be loaded before token, retailer id and base URL are set, and the REST
        /// wrapper needs the base URL. Any exception is logged and returned as a FehlerObjekt, and
        /// the helper table is dropped in finally whether the run succeeded, failed or threw.
        /// </summary>
        public FehlerObjekt RufeDatenexportAuf(ServerParameter serverParameter, DateTime? letzteAusfuehrung)
        {
            try
            {
                _SetzeDatumDerLetztenAusfuehrung(letzteAusfuehrung);
                _PruefeParameter(serverParameter);

                _HoleOptionenFuerRetailerIdUndToken();
                _SetzeToken();
                _SetzeRetailerId();

                _SetzeBasisUrl();
                _InitialisiereRestWrapper();
                var globalerFehler = _TrageArtikelInfosInTemporaereTabelle();
                // A failed table fill stops the run before anything is sent; a null result lets
                // the run continue.
                if (globalerFehler != null && globalerFehler.HatFehler())
                {
                    return globalerFehler;
                }

                return _SendeDatenAnWebService();
            }
            catch (Exception ausnahme)
            {
	            LogSchreiber.SchreibeLogEintrag(LogLevel.Error, ausnahme.Message, serverParameter != null ? serverParameter.UserId : string.Empty, nameof(LoqaServiceAufrufer));
                return new FehlerObjekt(ausnahme.Message);

            }
            finally
            {
                _LoqaHilfsTabellenErsteller.LoescheDatenbankTabelle(_ServerParameter);
            }

        }

        private void _SetzeDatumDerLetztenAusfuehrung(DateTime? letzteAusfuehrung)
        {
            // Without a recorded last run a fixed early date is used, so all data newer than that
            // date is exported.
            _LetzteAusfuehrung = (letzteAusfuehrung == null) ? new DateTime(1990, 1, 1) : letzteAusfuehrung.Value;
        }

        private void _PruefeParameter(ServerParameter serverParameter)
        {
            // The exception is turned into an error result by the catch in RufeDatenexportAuf;
            // every later step reads the _ServerParameter set here.
            if (serverParameter == null)
            {
                throw new ArgumentNullException(nameof(serverParameter));
            }
            _ServerParameter = serverParameter;
        }

        private void _HoleOptionenFuerRetailerIdUndToken()
        {
            // One query loads all three settings; the setters below pick 7001 as token, 7000 as
            // retailer id and 7002 as base URL.
            string optionenListe = "7000,7001,7002";
            _Optionen = _OptiService.HoleOptionenMitKeyListeFuer(_ServerParameter, optionenListe).ToList();
        }

        private void _SetzeToken()
        {
            var tokenOption = _Optionen.FirstOrDefault(x => x.opti_option == 7001);
            // A missing or empty value throws, which aborts the run through the catch in
            // RufeDatenexportAuf; the same holds for retailer id and base URL.
            if (tokenOption == null || string.IsNullOrEmpty(tokenOption.opti_wert))
            {
                throw new Exception("Token konnte nicht geladen werden.");
            }

            _Token = tokenOption.opti_wert;
        }

        private void _SetzeRetailerId()
        {
            var retailerIdOption = _Optionen.FirstOrDefault(x => x.opti_option == 7000);
            if (retailerIdOption == null || string.IsNullOrEmpty(retailerIdOption.opti_wert))
            {
                throw new Exception("RetailerId konnte nicht geladen werden.");
            }

            _RetailerId = retailerIdOption.opti_wert;
        }

        private void _SetzeBasisUrl()
        {
            var loqaBasisUrlOption = _Optionen.FirstOrDefault(x => x.opti_option == 7002);
            if (loqaBasisUrlOption == null || string.IsNullOrEmpty(loqaBasisUrlOption.opti_wert))
            {
                throw new Exception("Basis-URL konnte nicht geladen werden.");
            }

            _BasisUrl = loqaBasisUrlOption.opti_wert;
        }

        private void _InitialisiereRestWrapper()
        {
            // Rebuilds client and request on the base URL with a JSON content type;
            // _LiesDatenVomWebService calls this again before each GET.
            _RestWrapper.SetzeUrl(_BasisUrl);
            _RestWrapper.InitialisiereRestClientOhneAuthenticator();
            _RestWrapper.InitialisiereRestRequest();
            _RestWrapper.SetzeHeader("Content-Type", "application/json");
        }

        private FehlerObjekt _ErstelleTeilUrls(ILoqaDatenErmittler loqaDatenErmittler)
        {
            // The finder's type is matched through CanHandle in a fixed order. Only the article
            // and store finders get a delete path, and for them an empty one is an error. Every
            // finder needs a non-empty send path, so a finder matching no branch yields an error.
            FehlerObjekt fehlerObjekt = new FehlerObjekt();
            _TeilUrlSenden = string.Empty;
            _TeilUrlLoeschen = string.Empty;

            if (loqaDatenErmittler.CanHandle(typeof(LoqaArtikelStammdatenErmittler)))
            {
                _TeilUrlSenden = _LoqaUrlProvider.ErmittleTeilUrlArtikeldatenSenden(_RetailerId, _Token);
                _TeilUrlLoeschen = _LoqaUrlProvider.ErmittleTeilUrlArtikeldatenLoeschen();

                if (string.IsNullOrEmpty(_TeilUrlLoeschen))
                {
                    fehlerObjekt.Add("Teil-URL fürs Artikeldaten-Löschen konnte nicht geladen werden.");
                }
            }
            else if (loqaDatenErmittler.CanHandle(typeof(LoqaFilialStammdatenErmittler)))
            {
                _TeilUrlSenden = _LoqaUrlProvider.ErmittleTeilUrlFilialdatenSenden(_RetailerId, _Token);
                _TeilUrlLoeschen = _LoqaUrlProvider.ErmittleTeilUrlFilialdatenLoeschen();

                if (string.IsNullOrEmpty(_TeilUrlLoeschen))
                {
                    fehlerObjekt.Add("Teil-URL fürs Filialdaten-Löschen konnte nicht geladen werden.");
                }
            }
            else if (loqaDatenErmittler.CanHandle(typeof(LoqaLieferantStammdatenErmittler)))
            {
                _TeilUrlSenden = _LoqaUrlProvider.ErmittleTeilUrlLieferantendatenSenden(_RetailerId, _Token);
            }
            else if (loqaDatenErmittler.CanHandle(typeof(LoqaWarengruppenErmittler)))
            {
                _TeilUrlSenden = _LoqaUrlProvider.ErmittleTeilUrlWarengruppenSenden(_RetailerId, _Token);
            }
            else if (loqaDatenErmittler.CanHandle(typeof(LoqaPreisinformationenErmittler)))
            {
                _TeilUrlSenden = _LoqaUrlProvider.ErmittleTeilUrlPreiseSenden(_RetailerId, _Token);
            }
            else if (loqaDatenErmittler.CanHandle(typeof(LoqaPersonalStammdatenErmittler)))
            {
                _TeilUrlSenden = _LoqaUrlProvider.ErmittleTeilUrlVerkaeuferdatenSenden(_RetailerId, _Token);
            }
            else if (loqaDatenErmittler.CanHandle(typeof(LoqaBestandsinformationenErmittler)))
            {
                _TeilUrlSenden = _LoqaUrlProvider.ErmittleTeilUrlBestandsdatenSenden(_RetailerId, _Token);
            }

            if (string.IsNullOrEmpty(_TeilUrlSenden))
            {
                fehlerObjekt.Add("Teil-URL fürs Datensenden konnte nicht geladen werden.");
            }

            return fehlerObjekt;
        }

        private FehlerObjekt _ErmittleLoqaExportDaten(ILoqaDatenErmittler loqaDatenErmittler)
        {
            _JsonObjektListe = new List<string>();
            // The list is reset first so that a failing or empty finder cannot resend the previous
            // finder's data; the finder's own Fehler object is returned.
            var ergebnis =
                loqaDatenErmittler.ErmittleLoqaExportDaten(_ServerParameter, _LetzteAusfuehrung, _TempTabelleName);
            if (ergebnis.Erfolgreich() && ergebnis.Inhalt != null && ergebnis.Inhalt.Any())
            {
                _JsonObjektListe = ergebnis.Inhalt;
            }
            return ergebnis.Fehler;
        }

        private FehlerObjekt _ErmittleLoqaLoeschDaten(ILoqaLoeschDatenErmittler loqaLoeschDatenErmittler)
        {
            _LoeschListe = new List<string>();
            var ergebnis =
                loqaLoeschDatenErmittler.ErmittleLoqaIdsFuersLoeschen(_ServerParameter, _LetzteAusfuehrung);
            // A null result is reported as an error instead of throwing; the ids replace the empty
            // list only on success with content.
            if (ergebnis != null && ergebnis.Erfolgreich() && ergebnis.Inhalt != null && ergebnis.Inhalt.Any())
            {
                _LoeschListe = ergebnis.Inhalt;
            }

            return ergebnis != null ? ergebnis.Fehler : new FehlerObjekt("Daten fürs Löschen konnten nicht geladen werden.");
        }

        /// <summary>
        /// Available to derived classes; reinitialises the wrapper before sending a GET to the
        /// given relative path.
        /// </summary>
        protected FehlerObjekt _LiesDatenVomWebService(string teilUrlLesen)
        {
            _InitialisiereRestWrapper();

            return _RestWrapper.FuehreGetAus(teilUrlLesen);
        }

        protected FehlerObjekt _SendeDatenAnWebService()
        {
            FehlerObjekt fehlerObjekt = new FehlerObjekt();

            // Every finder runs even if earlier ones failed, and all their errors are merged into
            // one result.
            _LoqaDatenErmittlerListe.Each(datenErmittler =>
            {
                fehlerObjekt.AddRange(_ErmittleVersendeUndLoescheDaten(datenErmittler));
            });

            return fehlerObjekt;
        }

        private FehlerObjekt _ErmittleVersendeUndLoescheDaten(ILoqaDatenErmittler datenErmittler)
        {
            // Path or data errors skip the finder entirely, so nothing is sent or deleted for it.
            var fehlerObjekt = _ErstelleTeilUrls(datenErmittler);
            if (fehlerObjekt.HatFehler())
            {
                return fehlerObjekt;
            }

            fehlerObjekt = _ErmittleLoqaExportDaten(datenErmittler);
            if (fehlerObjekt.HatFehler())
            {
                return fehlerObjekt;
            }

            // Deletion follows sending regardless of send errors. Delete errors are appended to
            // the send errors, and DELETE calls happen only when the ids loaded without error.
            fehlerObjekt = _VersendeLoqaExportDaten();
            if (_DarfDatenErmittlerDatenLoeschen(datenErmittler))
            {
                var loeschenFehlerObjekt = _ErmittleLoqaLoeschDaten(datenErmittler as ILoqaLoeschDatenErmittler);
                if (!loeschenFehlerObjekt.HatFehler())
                {
                    loeschenFehlerObjekt = _LoescheLoqaDaten();
                }
                fehlerObjekt.AddRange(loeschenFehlerObjekt);
            }

            return fehlerObjekt;
        }

        private FehlerObjekt _VersendeLoqaExportDaten()
        {
            FehlerObjekt fehlerObjekt = new FehlerObjekt();

            // One POST per JSON string, each to the same send path; errors from every POST are
            // collected instead of stopping at the first one.
            _JsonObjektListe.Each(jsonString =>
            {
                fehlerObjekt.AddRange(_VersendeJsonString(jsonString));
            });

            return fehlerObjekt;
        }

        private FehlerObjekt _VersendeJsonString(string jsonString)
        {
            // The body is placed on the shared request right before each POST, so the strings go
            // out one after another.
            _RestWrapper.SetzeJsonBody(jsonString);

            return _RestWrapper.FuehrePostAus(_TeilUrlSenden);
        }

        private FehlerObjekt _LoescheLoqaDaten()
        {
            FehlerObjekt fehlerObjekt = new FehlerObjekt();
            _LoeschListe.Each(loqaId =>
            {
                fehlerObjekt.AddRange(_FuehreLoeschenAus(loqaId));
            });

            return fehlerObjekt;
        }

        private FehlerObjekt _FuehreLoeschenAus(string loqaId)
        {
            // Fills the delete template with retailer id, id and token in that order, e.g.
            // /articleData/{0}/{1}?token={2} with R1, 42 and T gives /articleData/R1/42?token=T.
            string loeschUrl = string.Format(_TeilUrlLoeschen, _RetailerId, loqaId, _Token);
            return _RestWrapper.FuehreDeleteAus(loeschUrl);
        }

        private bool _DarfDatenErmittlerDatenLoeschen(ILoqaDatenErmittler datenErmittler)
        {
            // Deletion is enabled only by the finder also implementing ILoqaLoeschDatenErmittler,
            // which the cast in _ErmittleVersendeUndLoescheDaten relies on.
            return datenErmittler is ILoqaLoeschDatenErmittler;
        }

        private FehlerObjekt _TrageArtikelInfosInTemporaereTabelle()
        {
            // Fills the helper table with data changed since the last run; the table name is taken
            // only when filling reports no errors.
            var erstellerFehlerObjekt = _LoqaHilfsTabellenErsteller.ErstelleDatenbankTabelleUndFuelle(_ServerParameter, _LetzteAusfuehrung);
            if (erstellerFehlerObjekt != null && !erstellerFehlerObjekt.HatFehler())
            {
                _TempTabelleName = _LoqaHilfsTabellenErsteller.Tabellenname;
            }

            return erstellerFehlerObjekt;
        }
    }
}

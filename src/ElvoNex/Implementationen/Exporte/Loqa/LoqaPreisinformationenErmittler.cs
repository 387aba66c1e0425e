/*
 * Builds the price export as JSON chunks. It requires a non-blank tabellenname, which it passes to
 * the price mapper, and keeps the loaded prices in Preisinformationen. A null or empty list fails
 * with the "no data found" number. Otherwise the prices go out in chunks of up to 500, each
 * wrapped in a LoqaPreisInformation whose update info sets both reset flags. Exceptions are logged
 * with the user id and returned as unexpected errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElvoNex.Datenzugriff;
using ElvoNex.Resourcen;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte.Loqa
{
    public class LoqaPreisinformationenErmittler : LoqaSerialisierer, ILoqaDatenErmittler
    {
        private readonly ILoqaArtikelPreisMapper _LoqaArtikelPreisMapper;

        private IList<LoqaArtikelPreis> _Preisinformationen;
        public IList<LoqaArtikelPreis> Preisinformationen { get { return _Preisinformationen; } }

        public LoqaPreisinformationenErmittler()
            : this(new LoqaArtikelPreisMapper())
        {
        }

        public LoqaPreisinformationenErmittler(ILoqaArtikelPreisMapper loqaArtikelPreisMapper)
        {
            _LoqaArtikelPreisMapper = loqaArtikelPreisMapper;
        }

        public Ergebnis<IList<string>> ErmittleLoqaExportDaten(ServerParameter serverparameter, DateTime letzteAusfuehrung, string tabellenname)
        {
            try
            {
                // The failure for a blank name has only a text from the resource key
                // UebergabeparameterIstLeer, with no error number.
                if(string.IsNullOrWhiteSpace(tabellenname))
                {
                    return Ergebnis<IList<string>>.Fehlschlag($"{nameof(LoqaPreisinformationenErmittler)}: {StaticsResourcen.Resourcen["UebergabeparameterIstLeer"]}");
                }

                // letzteAusfuehrung is not passed to the mapper; prices are read by server
                // parameter and table name only.
                _Preisinformationen = _LoqaArtikelPreisMapper.ErmittleArtikelPreise(serverparameter, tabellenname);

                if (_Preisinformationen == null || !_Preisinformationen.Any())
                {
                    var fehlermeldung = $"{nameof(LoqaPreisinformationenErmittler)}: {FehlerNummer.Keine_Daten_gefunden_fuer_Abfrageparameter}";
                    return Ergebnis<IList<string>>.Fehlschlag(new FehlerObjekt(fehlermeldung, fehlermeldung, FehlerNummer.Keine_Daten_gefunden_fuer_Abfrageparameter));
                }

                var daten = _WandleArtikellisteInJson(_Preisinformationen);
                return Ergebnis<IList<string>>.Erfolg(daten);
            }
            catch (Exception e)
            {
                LogSchreiber.SchreibeException(e, serverparameter.UserId, "Loqa Preisinformationen Ermittler");
                return Ergebnis<IList<string>>.UnerwarteterFehler(e.Message);
            }
        }

        public bool CanHandle(Type loqaDatenErmittler)
        {
            return loqaDatenErmittler == typeof (LoqaPreisinformationenErmittler);
        }

        private List<string> _WandleArtikellisteInJson(IList<LoqaArtikelPreis> preisinformationenListe)
        {
            // Null or empty input gives one empty string; from ErmittleLoqaExportDaten it cannot
            // happen because the list was checked first.
            if(preisinformationenListe == null || !preisinformationenListe.Any()) return new List<string> {string.Empty};

            return _WandleObjectListeInJsonChunkListe(preisinformationenListe.ToList());
        }

        /// <summary>
        /// Only LoqaArtikelPreis lists reach this from this class, so the Cast succeeds. Example:
        /// 750 prices give two strings of 500 and 250 entries, each with articleReset and
        /// storeReset true.
        /// </summary>
        protected override string _WandleObjectListeInJsonChunk<T>(IList<T> objectListe)
        {
            var preisInformation = new LoqaPreisInformation
            {
                priceUpdateInfo = new LoqaArtikelUpdateInformation { articleReset = true, storeReset = true },
                pricedata = objectListe.Cast<LoqaArtikelPreis>().ToList()
            };

            return _JsonSerialisierer.Serialisiere(preisInformation);
        }
    }
}

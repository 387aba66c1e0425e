/*
 * Builds the stock export as JSON strings for one ServerParameter and time stamp.
 * ErmittleLoqaExportDaten loads the article stock rows through the mapper and keeps them in
 * ArtikelBestand. A null or empty list gives a failure with the "no data found" error number.
 * Otherwise the base class splits the list into chunks of up to 500, and this class wraps each
 * chunk with reset flags before serializing it. Exceptions are logged with the user id and
 * returned as an unexpected-error result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte.Loqa
{
    public class LoqaBestandsinformationenErmittler: LoqaSerialisierer, ILoqaDatenErmittler
    {
        private readonly ILoqaArtikelBestandMapper _LoqaArtikelBestandMapper;

        /// <summary>
        /// Null until the first call, then replaced on every call, including calls that end in the
        /// "no data" failure.
        /// </summary>
        private IList<LoqaArtikelBestand> _ArtikelBestand;
        public IList<LoqaArtikelBestand> ArtikelBestand { get { return _ArtikelBestand; } }

        public LoqaBestandsinformationenErmittler()
            : this(new LoqaArtikelBestandMapper())
        {
        }

        public LoqaBestandsinformationenErmittler(ILoqaArtikelBestandMapper loqaArtikelBestandMapper)
        {
            _LoqaArtikelBestandMapper = loqaArtikelBestandMapper;
        }

        /// <summary>
        /// tabellenname is not used here; the stock rows are read by server parameter and time
        /// only.
        /// </summary>
        public Ergebnis<IList<string>> ErmittleLoqaExportDaten(ServerParameter serverparameter, DateTime letzteAusfuehrung, string tabellenname)
        {
            try
            {
                _ArtikelBestand = _LoqaArtikelBestandMapper.ErmittleArtikelbestaende(serverparameter, letzteAusfuehrung);

                if (_ArtikelBestand == null || !_ArtikelBestand.Any())
                {
                    var fehlermeldung = $"LoqaBestandsinformationenErmittler: {FehlerNummer.Keine_Daten_gefunden_fuer_Abfrageparameter}";
                    return Ergebnis<IList<string>>.Fehlschlag(new FehlerObjekt(fehlermeldung, fehlermeldung,
                            FehlerNummer.Keine_Daten_gefunden_fuer_Abfrageparameter));
                }

                var daten = _WandleArtikellisteInJson(_ArtikelBestand);

                return Ergebnis<IList<string>>.Erfolg(daten);
            }
            catch (Exception e)
            {
                LogSchreiber.SchreibeException(e, serverparameter.UserId, "Loqa beastandsinformationen Ermittler");
                return Ergebnis<IList<string>>.UnerwarteterFehler(e.Message);
            }
        }

        public bool CanHandle(Type loqaDatenErmittler)
        {
            return loqaDatenErmittler == typeof (LoqaBestandsinformationenErmittler);
        }

        private List<string> _WandleArtikellisteInJson(IList<LoqaArtikelBestand> bestandsinformationenListe)
        {
            // Null or empty input gives a list with one empty string, not an empty list; from
            // ErmittleLoqaExportDaten this case cannot arise because the list was checked first.
            if(bestandsinformationenListe == null || !bestandsinformationenListe.Any()) return new List<string> {string.Empty};
            return _WandleObjectListeInJsonChunkListe(bestandsinformationenListe.ToList());
        }

        /// <summary>
        /// The base class calls this once per chunk. Only LoqaArtikelBestand lists reach it from
        /// this class, so the Cast succeeds. Example: 1,200 rows give three strings of 500, 500 and
        /// 200 entries, each with articleReset and storeReset set to true.
        /// </summary>
        protected override string _WandleObjectListeInJsonChunk<T>(IList<T> objectListe)
        {
            var bestandInformation = new LoqaBestandInformation
            {
                stockUpdateInfo = new LoqaArtikelUpdateInformation {articleReset = true, storeReset = true},
                stockdata = objectListe.Cast<LoqaArtikelBestand>().ToList()
            };

            return _JsonSerialisierer.Serialisiere(bestandInformation);
        }
    }
}

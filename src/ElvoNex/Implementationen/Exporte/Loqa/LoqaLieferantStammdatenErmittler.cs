/*
 * Builds the supplier master data export as JSON chunks. A blank tabellenname is rejected, because
 * the mapper reads the suppliers from that table. Suppliers changed after letzteAusfuehrung are
 * kept in LieferantStammdatenListe and serialized in chunks of up to 500 items. Each chunk uses
 * the base class's default serialization, a plain JSON array. An empty result gives the "no data
 * found" error number, and exceptions are logged with the user id and returned as unexpected
 * errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElvoNex.Resourcen;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte.Loqa
{
    public class LoqaLieferantStammdatenErmittler: LoqaSerialisierer, ILoqaDatenErmittler
    {
        private readonly ILoqaLieferantMapper _LoqaLieferantMapper;

        private IList<LoqaLieferant> _LieferantStammdatenListe;
        public IList<LoqaLieferant> LieferantStammdatenListe { get { return _LieferantStammdatenListe; } }

        public LoqaLieferantStammdatenErmittler()
            : this(new LoqaLieferantMapper())
        {
        }

        public LoqaLieferantStammdatenErmittler(ILoqaLieferantMapper loqaLieferantMapper)
        {
            _LoqaLieferantMapper = loqaLieferantMapper;
        }

        public Ergebnis<IList<string>> ErmittleLoqaExportDaten(ServerParameter serverParameter, DateTime letzteAusfuehrung, string tabellenname)
        {
            // This check sits before the try block, so a blank name returns a failure without any
            // log entry.
            if(string.IsNullOrWhiteSpace(tabellenname))
            {
                return Ergebnis<IList<string>>.Fehlschlag($"{nameof(LoqaLieferantStammdatenErmittler)}: {StaticsResourcen.Resourcen["UebergabeparameterIstLeer"]}");
            }

            try
            {
                _LieferantStammdatenListe = _LoqaLieferantMapper.ErmittleLieferantStammdaten(serverParameter, letzteAusfuehrung, tabellenname);

                if (!_LieferantStammdatenListe.Any())
                {
                    // The error number appears in both message texts and as the FehlerObjekt's
                    // number.
                    var fehlermeldung = $"{nameof(LoqaLieferantStammdatenErmittler)}: {FehlerNummer.Keine_Daten_gefunden_fuer_Abfrageparameter}";
                    return Ergebnis<IList<string>>.Fehlschlag(new FehlerObjekt(fehlermeldung, fehlermeldung,
                            FehlerNummer.Keine_Daten_gefunden_fuer_Abfrageparameter));
                }

                var daten =_WandleObjectListeInJsonChunkListe(_LieferantStammdatenListe); 
                return Ergebnis<IList<string>>.Erfolg(daten);
            }
            catch (Exception e)
            {
                LogSchreiber.SchreibeException(e, serverParameter.UserId, nameof(LoqaLieferantStammdatenErmittler));
                return Ergebnis<IList<string>>.UnerwarteterFehler(e.Message);
            }
        }

        /// <summary>
        /// Compares types exactly, so only this class matches, not a subclass.
        /// </summary>
        public bool CanHandle(Type loqaDatenErmittler)
        {
            return loqaDatenErmittler == typeof (LoqaLieferantStammdatenErmittler);
        }
    }
}

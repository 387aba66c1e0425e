/*
 * Builds the product group export. All groups for the server parameter are loaded through the
 * mapper, which receives neither letzteAusfuehrung nor tabellenname, and are kept in Warengruppen.
 * A null or empty list fails with the "no data found" number. Otherwise the groups are serialized
 * in chunks of up to 500 as plain JSON arrays. Exceptions are logged with the user id and returned
 * as unexpected errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte.Loqa
{
    public class LoqaWarengruppenErmittler: LoqaSerialisierer, ILoqaDatenErmittler
    {
        private readonly ILoqaWarengruppenMapper _LoqaWarengruppenMapper;

        private IList<LoqaWarengruppe> _Warengruppen;
        public IList<LoqaWarengruppe> Warengruppen { get { return _Warengruppen; } }

        public LoqaWarengruppenErmittler()
            : this(new LoqaWarengruppenMapper())
        {
        }

        public LoqaWarengruppenErmittler(ILoqaWarengruppenMapper loqaWarengruppenMapper)
        {
            _LoqaWarengruppenMapper = loqaWarengruppenMapper;
        }

        public Ergebnis<IList<string>> ErmittleLoqaExportDaten(ServerParameter serverParameter, DateTime letzteAusfuehrung, string tabellenname = null)
        {
            try
            {
                _Warengruppen = _LoqaWarengruppenMapper.ErmittleWarengruppen(serverParameter);

                // The property returns the field set just above, so this checks the fresh mapper
                // result.
                if (Warengruppen == null || !Warengruppen.Any())
                {
                    var fehlermeldung = $"LoqaWarengruppenErmittler: {FehlerNummer.Keine_Daten_gefunden_fuer_Abfrageparameter}";
                    return Ergebnis<IList<string>>.Fehlschlag(new FehlerObjekt(fehlermeldung, fehlermeldung, FehlerNummer.Keine_Daten_gefunden_fuer_Abfrageparameter));
                }

                var jsonChunks = _WandleObjectListeInJsonChunkListe(_Warengruppen); 
                return Ergebnis<IList<string>>.Erfolg(jsonChunks);
            }
            catch (Exception e)
            {
                LogSchreiber.SchreibeException(e, serverParameter.UserId, nameof(LoqaWarengruppenErmittler));
                return Ergebnis<IList<string>>.UnerwarteterFehler(e.Message);
            }
        }

        public bool CanHandle(Type loqaDatenErmittler)
        {
            return loqaDatenErmittler == typeof (LoqaWarengruppenErmittler);
        }
    }
}

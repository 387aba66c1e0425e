/*
 * Builds the staff export for Loqa as one JSON string. Changed staff are loaded through the mapper
 * and kept in PersonalStammdatenListe; a null or empty list fails with the "no data found" number.
 * Otherwise the whole list goes into one LoqaPersonalRoot with reset 0. Unlike the article
 * exports, nothing is split into chunks of 500, so a success always holds exactly one string.
 * Exceptions are logged with the user id and returned as unexpected errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte.Loqa
{
    public class LoqaPersonalStammdatenErmittler: LoqaSerialisierer, ILoqaDatenErmittler
    {
        public readonly ILoqaPersonalMapper _LoqaPersonalMapper;

        private IList<LoqaPersonal> _PersonalStammdatenListe;
        /// <summary>
        /// Null until the first call, and replaced on every call.
        /// </summary>
        public IList<LoqaPersonal> PersonalStammdatenListe { get { return _PersonalStammdatenListe; } }

        public LoqaPersonalStammdatenErmittler()
            : this(new LoqaPersonalMapper())
        {
        }

        public LoqaPersonalStammdatenErmittler(ILoqaPersonalMapper loqaPersonalMapper)
        {
            _LoqaPersonalMapper = loqaPersonalMapper;
        }

        /// <summary>
        /// tabellenname is optional and ignored; staff rows are read from the tables by Mandant and
        /// time.
        /// </summary>
        public Ergebnis<IList<string>> ErmittleLoqaExportDaten(ServerParameter serverParameter, DateTime letzteAusfuehrung, string tabellenname = null)
        {
            try
            {
                _PersonalStammdatenListe = _LoqaPersonalMapper.ErmittlePersonalStammdaten(serverParameter, letzteAusfuehrung);

                if (_PersonalStammdatenListe == null || !_PersonalStammdatenListe.Any())
                {
                    var fehlermeldung = $"LoqaPersonalStammdatenErmittler: {FehlerNummer.Keine_Daten_gefunden_fuer_Abfrageparameter}";
                    return Ergebnis<IList<string>>.Fehlschlag(new FehlerObjekt(fehlermeldung, fehlermeldung,
                            FehlerNummer.Keine_Daten_gefunden_fuer_Abfrageparameter));
                }


                // reset = 0 asks the receiver to update its staff list with the changed staff and
                // keep the others.
                var personalRoot = new LoqaPersonalRoot
                {
                    assistants = _PersonalStammdatenListe,
                    reset = 0
                };

                var serializedJson = _JsonSerialisierer.Serialisiere(personalRoot);

                // A null, empty or whitespace serialization becomes a failure naming LoqaPersonal,
                // not a success holding an empty string.
                if (string.IsNullOrWhiteSpace(serializedJson))
                {
                    return Ergebnis<IList<string>>.Fehlschlag($"Unerwartetes leeres Ergebnis beim Serialisieren der {nameof(LoqaPersonal)} Daten.");
                }

                return Ergebnis<IList<string>>.Erfolg(new List<string>() { serializedJson });
            }
            catch (Exception e)
            {
                LogSchreiber.SchreibeException(e, serverParameter.UserId, "Loqa Personalstammdaten Ermittler.");
                return Ergebnis<IList<string>>.UnerwarteterFehler(e.Message);
            }
        }

        public bool CanHandle(Type loqaDatenErmittler)
        {
            return loqaDatenErmittler == typeof(LoqaPersonalStammdatenErmittler);
        }
    }
}

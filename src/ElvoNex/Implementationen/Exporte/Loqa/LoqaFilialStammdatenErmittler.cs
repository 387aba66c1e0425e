/*
 * Builds the Loqa store export. It loads all store master data through the store mapper and
 * serializes it into JSON chunks. A separate path returns the ids of stores deleted since the last
 * run. Both paths log exceptions and return an unexpected-error result instead of throwing. The
 * loaded stores are kept in a field that each export call replaces. CanHandle lets a caller pick
 * this handler by its exact type.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GlobaleDefinitionen;
using GlobaleDefinitionen.Extensions;
using ElvoNex.Resourcen;

namespace ElvoNex.Implementationen.Exporte.Loqa
{
   public class LoqaFilialStammdatenErmittler : LoqaSerialisierer, ILoqaDatenErmittler, ILoqaLoeschDatenErmittler
   {
      private readonly ILoqaFilialMapper _LoqaFilialMapper;
      private IList<LoqaFiliale> _FiliStammdatenListe;

      public IList<LoqaFiliale> FiliStammdatenListe
      {
         get { return _FiliStammdatenListe; }
      }

      public LoqaFilialStammdatenErmittler() : this(new LoqaFilialMapper())
      {
      }

      public LoqaFilialStammdatenErmittler(ILoqaFilialMapper loqaFilialMapper)
      {
         _LoqaFilialMapper = loqaFilialMapper;
      }

      public Ergebnis<IList<string>> ErmittleLoqaExportDaten(ServerParameter serverParameter, 
         DateTime letzteAusfuehrung, string tabellenname = null)
      {
         try
         {
            _FiliStammdatenListe = _LoqaFilialMapper.ErmittleFilialDaten(serverParameter);
            // A null or empty store list becomes a data-not-found failure rather than an empty
            // success.
            if (_FiliStammdatenListe == null || !_FiliStammdatenListe.Any())
            {
               var fehlermeldung = $"LoqaFilialStammdatenErmittler: {FehlerNummer.DatenNichtGefunden}";
               return Ergebnis<IList<string>>.Fehlschlag(new FehlerObjekt(fehlermeldung,fehlermeldung,
                  FehlerNummer.DatenNichtGefunden), null);
            }

            var loqaFilialJsonListe = _WandleObjectListeInJsonChunkListe(_FiliStammdatenListe);
            return Ergebnis<IList<string>>.Erfolg(loqaFilialJsonListe);
         }
         catch (Exception e)
         {
            LogSchreiber.SchreibeException(e, serverParameter.UserId, "LoqaFilialStammdatenErmittler.");
            return Ergebnis<IList<string>>.UnerwarteterFehler(e.Message);
         }
      }

      public Ergebnis<IList<string>> ErmittleLoqaIdsFuersLoeschen(ServerParameter serverParameter, 
         DateTime letzteAusfuehrung)
      {
         try
         {
            var geloeschteFilialen = _LoqaFilialMapper.ErmittleGeloeschteFilialDaten(serverParameter, letzteAusfuehrung); 
            // Store ids are written with the invariant culture and deduplicated, so a store listed
            // twice gives one id.
            var loqaIds = geloeschteFilialen.Select(f => f.storeId.ToString(CultureInfo.InvariantCulture)).Distinct().ToList();
            return Ergebnis<IList<string>>.Erfolg(loqaIds);
         }
         catch (Exception e)
         {
            LogSchreiber.SchreibeException(e, serverParameter.UserId, "Loqa FilialStammdaten Ermittler.");
            return Ergebnis<IList<string>>.UnerwarteterFehler(e.Message);
         }
      }

      /// <summary>
      /// Matches only this exact type, not subclasses.
      /// </summary>
      public bool CanHandle(Type loqaDatenErmittler)
      {
         return loqaDatenErmittler == typeof(LoqaFilialStammdatenErmittler);
      }
   }
}

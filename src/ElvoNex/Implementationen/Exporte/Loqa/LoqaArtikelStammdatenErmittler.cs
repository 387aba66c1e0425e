/*
 * Builds the Loqa article export. It asks the article mapper for the master data of a given table,
 * reformats the article numbers with a string option, and serializes the articles into JSON chunks
 * through the LoqaSerialisierer base. A second path returns the ids of articles deleted since the
 * last run. Both paths log exceptions and return an unexpected-error result instead of throwing.
 * The loaded list is kept in a field that each export call overwrites.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Implementationen;
using ElvoNex.Resourcen;
using GlobaleDefinitionen;
using GlobaleDefinitionen.Extensions;

namespace ElvoNex.Implementationen.Exporte.Loqa
{
   public class LoqaArtikelStammdatenErmittler : LoqaSerialisierer, ILoqaDatenErmittler, ILoqaLoeschDatenErmittler
   {
      private readonly ILoqaArtikelMapper _LoqaArtikelMapper;
      private readonly IOptiService _OptiService;

      /// <summary>
      /// Holds the articles of the latest export call after formatting; it stays null until that
      /// call reaches the mapper.
      /// </summary>
      private IList<LoqaArtikel> _ArtikelstammdatenListe;
      
      public IList<LoqaArtikel> ArtikelstammdatenListe
      {
         get { return _ArtikelstammdatenListe; }
      }

      /// <summary>
      /// The parameterless constructor wires in the concrete mapper and option service.
      /// </summary>
      public LoqaArtikelStammdatenErmittler() : this(new LoqaArtikelMapper(), new OptiImplementation())
      {
      }

      public LoqaArtikelStammdatenErmittler(ILoqaArtikelMapper loqaArtikelMapper, IOptiService optiService)
      {
         _LoqaArtikelMapper = loqaArtikelMapper;
         _OptiService = optiService;
      }

      public Ergebnis<IList<string>> ErmittleLoqaExportDaten(ServerParameter serverparameter, DateTime letzteAusfuehrung, 
         string tabellenname)
      {
         try
         {
            // Whitespace-only names are rejected here, while the mapper itself returns null only
            // for null or empty names.
            if (string.IsNullOrWhiteSpace(tabellenname))
            {
               return Ergebnis<IList<string>>.Fehlschlag($"Loqa Artikelstammdaten Ermittler: {StaticsResourcen.Resourcen["UebergabeparameterIstLeer"]}", null);
            }

            _ArtikelstammdatenListe = _LoqaArtikelMapper.ErmittleArtikelstammdaten(serverparameter, tabellenname);
            // A null or empty result becomes a data-not-found failure rather than an empty
            // success.
            if (_ArtikelstammdatenListe == null || !_ArtikelstammdatenListe.Any())
            {
               var fehlermeldung = $"Loqa Artikelstammdaten Ermittler: {FehlerNummer.DatenNichtGefunden}";
               return Ergebnis<IList<string>>.Fehlschlag(new FehlerObjekt(fehlermeldung, fehlermeldung, 
                  FehlerNummer.DatenNichtGefunden), null);
            }

            // Formatting changes the list items in place, so it must run before serialization.
            _FormatiereArtikelnummer(serverparameter, _ArtikelstammdatenListe);

            var loqaArtikelJsonListe = _WandleArtikellisteInJson(_ArtikelstammdatenListe);
            return Ergebnis<IList<string>>.Erfolg(loqaArtikelJsonListe);
         }
         catch (Exception e)
         {
            LogSchreiber.SchreibeException(e, serverparameter.UserId, "Loqa Artikelstammdaten Ermittler");
            return Ergebnis<IList<string>>.UnerwarteterFehler(e.Message);
         }
      }

      public Ergebnis<IList<string>> ErmittleLoqaIdsFuersLoeschen(ServerParameter serverParameter, 
         DateTime letzteAusfuehrung)
      {
         try
         {
            var loqaIdListe = _LoqaArtikelMapper.ErmittleGeloeschteArtikel(serverParameter, letzteAusfuehrung); 
            return Ergebnis<IList<string>>.Erfolg(loqaIdListe);
         }
         catch (Exception e)
         {
            LogSchreiber.SchreibeException(e, serverParameter.UserId, "Loqa Artikelstammdaten Ermittler");
            return Ergebnis<IList<string>>.UnerwarteterFehler(e.Message);
         }
      }
      
      /// <summary>
      /// Matches only this exact type, not subclasses.
      /// </summary>
      public bool CanHandle(Type loqaDatenErmittler)
      {
         return loqaDatenErmittler == typeof(LoqaArtikelStammdatenErmittler);
      }

      private List<string> _WandleArtikellisteInJson(IList<LoqaArtikel> artikelstammdatenListe)
      {
         if (artikelstammdatenListe == null || !artikelstammdatenListe.Any())
         {
            // An empty list gives a single empty string rather than no chunks.
            return new List<string>{string.Empty};
         }

         return _WandleObjectListeInJsonChunkListe(artikelstammdatenListe.ToList());
      }

      private void _FormatiereArtikelnummer(ServerParameter serverParameter, IList<LoqaArtikel> liste)
      {
         if (liste == null || !liste.Any())
         {
            return;
         }

         // The string option read here supplies the format pattern; without one, article numbers
         // keep their raw form.
         var formatierung = _OptiService.HoleStringWert(serverParameter, 189);
         if (string.IsNullOrEmpty(formatierung))
         {
            return;
         }

         foreach (var loqaArtikel in liste)
         {
            loqaArtikel.artNumber = loqaArtikel.artNumber.FormatiereAus(formatierung);
         }
      }
   }
}

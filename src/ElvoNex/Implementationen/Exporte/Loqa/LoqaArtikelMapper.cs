/*
 * Reads Loqa article master data and the ids of deleted articles from the database, and turns each
 * result row into a LoqaArtikel. The main query gets its driving table name at run time and joins
 * it to agru and several lookup tables, giving one row per article and size position.
 * ErzeugeDatenObjektAus maps each row. _LiesDatenInListeAus then folds rows with the same
 * articleId into one article, whose sizes list grows by one entry for each further row. The query
 * methods use the SQL texts set in _DefiniereZusaetzlicheSqlStatements.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte.Loqa
{
   public class LoqaArtikelMapper : DatenMapperDto<LoqaArtikel>, ILoqaArtikelMapper
   {
      /// <summary>
      /// The doubled braces in the interpolated string leave a literal {0}, which
      /// ErmittleArtikelstammdaten fills with string.Format. A literal brace added to this text
      /// would need escaping for both the interpolation and string.Format.
      /// </summary>
      protected string _SqlStatementErmittleLoqaArtikelstammdatenListe;
      protected string _SqlStatementErmittleLoqaGeloeschteArtikelListe;

      protected override void _DefiniereZusaetzlicheSqlStatements()
      {
         // IposBarcode pads agru_key_agru to six digits and PosRef to two and joins them, so key
         // 123 with position 4 gives 00012304; a longer key keeps only its last six digits. grps
         // is matched on the EAN's position where one exists and on PosRef otherwise.
         _SqlStatementErmittleLoqaArtikelstammdatenListe = $@"
SELECT DISTINCT agru_key_agru, PosRef, agru_matchcode, agru_anr, aaus_lianr, lief_lief, agru_bez, agru_libez, aaus_farbe, 
farb_bez, trmk_bez, matr_bez, aaus_farbe, agru_warengrp, agru_Fedas, sais_bez, sais_jzkz, sais_von,
RIGHT('000000' + CONVERT(VARCHAR(10), agru_key_agru), 6) + RIGHT('00' + CONVERT(VARCHAR(2), PosRef), 2) AS IposBarcode, 
grps_groesse, grps_druck, aean_ean13
FROM dbo.{{0}} WITH (NOLOCK)
JOIN dbo.agru WITH (NOLOCK) ON agru_mandant = @Mandant AND agru_key_agru = KeyAgru 
LEFT JOIN dbo.aean WITH (NOLOCK) ON aean_mandant = agru_mandant AND agru_key_agru = aean_key_agru AND aean_key_aaus = KeyAaus AND aean_pos_ref = PosRef AND aean_key_lief is not null
LEFT JOIN dbo.aaus WITH (NOLOCK) ON aaus_mandant = agru_mandant AND aaus_key_agru = agru_key_agru AND aaus_key_aaus = KeyAaus
LEFT JOIN dbo.trmk WITH (NOLOCK) ON trmk_Mandant = agru_mandant AND trmk_Trademark = agru_Trademark 
LEFT JOIN dbo.lief WITH (NOLOCK) ON lief_mandant = agru_mandant AND lief_key_lief = agru_key_lief 
LEFT JOIN dbo.attr WITH (NOLOCK) ON attr_mandant = agru_mandant AND attr_key_agru = agru_key_agru AND attr_key_aaus = aaus_key_aaus
LEFT JOIN dbo.grps WITH (NOLOCK) ON grps_mandant = agru_mandant AND grps_gg = agru_gg AND grps_pos_ref = ISNULL(aean_pos_ref, PosRef)
LEFT JOIN dbo.farb WITH (NOLOCK) ON farb_mandant = agru_mandant AND farb_farbe = aaus_farbe 
LEFT JOIN dbo.matr WITH (NOLOCK) ON matr_mandant = agru_mandant AND matr_matr = aaus_matr 
LEFT JOIN dbo.sais WITH (NOLOCK) ON sais_mandant = agru_mandant AND sais_key_saison = agru_key_saison 
ORDER BY agru_key_agru, PosRef";

         // Only articles deleted after the last run are selected; _ErstelleParameter supplies
         // @Mandant and @DatumLetzteAusfuehrung.
         _SqlStatementErmittleLoqaGeloeschteArtikelListe = @"
SELECT DISTINCT agru_matchcode 
FROM dbo.agru 
WHERE agru_mandant = @Mandant
   AND agru_deldat IS NOT NULL 
   AND agru_deldat > @DatumLetzteAusfuehrung";
      }

      public IList<LoqaArtikel> ErmittleArtikelstammdaten(ServerParameter serverparameter, string tabellenname)
      {
         // A null or empty name gives null instead of a list, which the caller reports as no data
         // found.
         if (string.IsNullOrEmpty(tabellenname))
         {
            return null;
         }

         // The table name is bracketed before formatting because a table name cannot be passed as
         // a SQL parameter.
         var sqlStatement = string.Format(_SqlStatementErmittleLoqaArtikelstammdatenListe, _MaskiereTabellenname(tabellenname));
         return _HoleElementeFuer(serverparameter, sqlStatement);
      }

      private static string _MaskiereTabellenname(string tabellenname)
      {
         // Outer whitespace and any brackets the caller already added are removed, then each inner
         // ] is doubled, so " [Tmp]X] " becomes [Tmp]]X].
         var name = tabellenname.Trim().Trim('[', ']');
         return "[" + name.Replace("]", "]]") + "]";
      }

      /// <summary>
      /// Returns one string per deleted article: its article id.
      /// </summary>
      public IList<string> ErmittleGeloeschteArtikel(ServerParameter serverparameter, DateTime letzteAusfuehrung)
      {
         var parameter = _ErstelleParameter(serverparameter.Mandant, letzteAusfuehrung);

         var artikelLoeschListe = _HoleElementeFuer(serverparameter, _SqlStatementErmittleLoqaGeloeschteArtikelListe, parameter);
         return _WandleArtikelIdsInString(artikelLoeschListe);
      }

      private IList<string> _WandleArtikelIdsInString(IEnumerable<LoqaArtikel> artikelListe)
      {
         // The ids come from agru_matchcode, which the query keeps unique with DISTINCT.
         return artikelListe.Select(artikel => artikel.articleId.ToString()).ToList();
      }

      public override LoqaArtikel ErzeugeDatenObjektAus(IDataRecord datensatz)
      {
         // artManufacturerId and artSupplierId are both filled from lief_lief, read as decimal and
         // cast to int, which drops any fraction.
         var artikel = new LoqaArtikel
         {
            articleId = _ErmittleWert<int>(datensatz, "agru_matchcode"),
            artNumber = _ErmittleWert<string>(datensatz, "agru_anr"),
            artManufacturerArticleNo = _ErmittleWert<string>(datensatz, "aaus_lianr"),
            artManufacturerId = (int)_ErmittleWert<decimal>(datensatz, "lief_lief"),
            artSupplierId = (int)_ErmittleWert<decimal>(datensatz, "lief_lief"),
            artDescription = _ErmittleWert<string>(datensatz, "agru_bez"),
            artModel = _ErmittleWert<string>(datensatz, "agru_libez"),
            artColorCode = _ErmittleWert<string>(datensatz, "aaus_farbe"),
            artColorName = _ErmittleWert<string>(datensatz, "farb_bez"),
            artBrand = _ErmittleWert<string>(datensatz, "trmk_bez"),
            artMaterial = _ErmittleWert<string>(datensatz, "matr_bez")
         };

         // aaus_farbe is used as the text colour code above and as a number here; a code that is
         // not an integer yields 0.
         artikel.artEasColor = _HoleIntegerwertFuerString(datensatz, "aaus_farbe");
         artikel.artEasGroup = _HoleIntegerwertFuerString(datensatz, "agru_warengrp");
         artikel.artFedasGroup = _HoleIntegerwertFuerString(datensatz, "agru_Fedas");
         artikel.artSeasonBrinenex = _HoleArtikelSaison(datensatz);

         // Each row carries exactly one size with sortId 1; _LiesDatenInListeAus renumbers it when
         // the row joins an article already in the list.
         artikel.sizes = new List<LoqaAttributeSizes>
            {
               new LoqaAttributeSizes
               {
                  sizeId = _HoleLongwertFuerIposBarcode(datensatz, "IposBarcode"),
                  sortId = 1,
                  displaySize = _ErmittleWert<string>(datensatz, "grps_groesse"), 
                  workSize = 0,
                  labelSize = _ErmittleWert<string>(datensatz, "grps_druck"), 
                  ean = _ErmittleWert<string>(datensatz, "aean_ean13")
               }
            };

         artikel.active = true;
         return artikel;
      }

      /// <summary>
      /// Standard gives 9 and Altware gives 2. Any other season joins the year of sais_von with
      /// sais_jzkz, so 2023 and 1 give 20231. Any failure while reading or converting yields 0.
      /// </summary>
      private int _HoleArtikelSaison(IDataRecord datensatz)
      {
         try
         {
            var saisonbezeichnung = _ErmittleWert<string>(datensatz, "sais_bez");
            if (saisonbezeichnung == "Standard")
            {
               return 9;
            }
            if (saisonbezeichnung == "Altware")
            {
               return 2;
            }

            var jahreszeitenkennzeichen = _ErmittleWert<byte>(datensatz, "sais_jzkz");
            var datumVon = _ErmittleWert<DateTime>(datensatz, "sais_von");
            var jahr = datumVon.Year;
            var kombinierterString = $"{jahr}{jahreszeitenkennzeichen}";
            return Convert.ToInt32(kombinierterString);
         }
         catch
         {
            return 0;
         }
      }

      /// <summary>
      /// Empty text, text that is not an integer, or an exception while reading all give 0, so one
      /// bad column does not stop the row.
      /// </summary>
      private int _HoleIntegerwertFuerString(IDataRecord datensatz, string tabellenfeld)
      {
         try
         {
            var integerString = _ErmittleWert<string>(datensatz, tabellenfeld);
            if (string.IsNullOrEmpty(integerString))
            {
               return 0;
            }

            return int.TryParse(integerString, out var integerWert) ? integerWert : 0;
         }
         catch 
         {
            return 0;
         }
      }

      /// <summary>
      /// The read is outside the try, so read errors propagate; only a failed conversion yields 0.
      /// The zero padding disappears in the number: 00012304 becomes 12304.
      /// </summary>
      private long _HoleLongwertFuerIposBarcode(IDataRecord datensatz, string tabellenfeld)
      {
         var iposBarcodeWert = _ErmittleWert<string>(datensatz, tabellenfeld);

         try
         {
            return Convert.ToInt64(iposBarcodeWert);
         }
         catch 
         {
            return 0L;
         }
      }

      protected IDataParameter[] _ErstelleParameter(byte mandant, DateTime letzteAusfuehrung)
      {
         return new[]
            {
                 Abfragen.ErzeugeParameter("@Mandant", mandant),
                 Abfragen.ErzeugeParameter("@DatumLetzteAusfuehrung", letzteAusfuehrung), 
            };
      }

      /// <summary>
      /// Rows are grouped by articleId. The first row of an article is added whole; later rows add
      /// only their single size, numbered after the sizes already held. Each row searches the whole
      /// result list.
      /// </summary>
      protected override void _LiesDatenInListeAus(IDataReader reader, IList<LoqaArtikel> ergebnisliste)
      {
         while (reader.Read())
         {
            var datenObjekt = ErzeugeUndAktualisiereDatenObjektAus(reader);
            var artikel = ergebnisliste.FirstOrDefault(x => x.articleId == datenObjekt.articleId);

            if (artikel == null)
            {
               ergebnisliste.Add(datenObjekt);
            }
            else
            {
               var sortId = _HoleSortId(artikel.sizes);
               var sizeObjekt = datenObjekt.sizes.FirstOrDefault();
               if (sizeObjekt != null)
               {
                  sizeObjekt.sortId = sortId;
                  artikel.sizes.Add(sizeObjekt);
               }
            }
         }
      }

      /// <summary>
      /// The appended 0 makes an empty list yield 1, and sortIds 1 and 2 yield 3. A null list also
      /// yields 1.
      /// </summary>
      private int _HoleSortId(IEnumerable<LoqaAttributeSizes> sizes)
      {
         if (sizes == null)
         {
            return 1;
         }

         var listeDerVorhandenenIds = sizes.Select(size => size.sortId);
         return listeDerVorhandenenIds.Concat(new[] { 0 }).Max() + 1;
      }

      /// <summary>
      /// Left empty: this mapper does no key check.
      /// </summary>
      protected override void _PruefeSchluesselFelder(LoqaArtikel element)
      {
      }

      /// <summary>
      /// Left empty: this mapper defines no generated statements.
      /// </summary>
      protected override void _DefiniereGenerierteSqlStatements()
      {
      }
   }
}

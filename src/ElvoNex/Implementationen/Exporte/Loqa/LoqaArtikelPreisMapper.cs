/*
 * Reads current sales prices per article, store and size for the rows of a table named by the
 * caller, and groups them into one object per article with its stores and their price items.
 * ErmittleArtikelPreise puts the quoted table name into the query held in
 * _SqlStatementErmittleLoqaArtikelPreisListe and runs it through _HoleElementeFuer.
 * ErzeugeDatenObjektAus turns each row into a one-article, one-store, one-size object, and
 * _LiesDatenInListeAus merges those objects by article and store number. The named table must
 * supply the KeyAgru, KeyAaus and PosRef columns that the query joins on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GlobaleDefinitionen;
using ElvoNex.Datenzugriff;


namespace ElvoNex.Implementationen.Exporte.Loqa
{
    ///<inheritdoc cref="ElvoNex.Implementationen.Exporte.Loqa.ILoqaArtikelPreisMapper" />
    ///<inheritdoc cref="ElvoNex.Datenzugriff.DatenMapperDto" />
    public class LoqaArtikelPreisMapper : DatenMapperDto<LoqaArtikelPreis>, ILoqaArtikelPreisMapper
    {
        #region Deklarationen

        /// <summary>
        /// Query text with a {0} placeholder for the table name; it has to go through string.Format
        /// before it can run.
        /// </summary>
        protected string _SqlStatementErmittleLoqaArtikelPreisListe;

        #endregion

        #region generische Methodenimplementierungen

        /// <summary>
        /// The arvk join keeps, for each article variant, the rows with the latest arvk_ab that is
        /// not after the current date. Among those, it keeps the highest arvk_key_fili and the
        /// smallest arvk_pos_ref at or above the size position. That position is taken from aean
        /// when a supplier EAN row exists and from PosRef otherwise. Example: price positions 1 and
        /// 4 for a size at position 3 select position 4.
        /// </summary>
        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            _SqlStatementErmittleLoqaArtikelPreisListe =
            @"
SELECT DISTINCT agru_matchcode, PosRef, 
RIGHT('000000' + CONVERT(VARCHAR(10), agru_key_agru), 6) + RIGHT('00' + CONVERT(VARCHAR(2), PosRef), 2) AS IposBarcode, 
fili_fili, arvk_vk_akt, arvk_vk_soll, arvk_mond
FROM dbo.{0}  WITH (NOLOCK)
JOIN dbo.agru WITH (NOLOCK) ON agru_mandant = @Mandant AND agru_key_agru = KeyAgru 
LEFT JOIN dbo.aean WITH (NOLOCK) ON aean_mandant = agru_mandant AND agru_key_agru = aean_key_agru AND aean_key_aaus = KeyAaus AND aean_pos_ref = PosRef AND aean_key_lief is not null
LEFT JOIN dbo.aaus WITH (NOLOCK) ON aaus_mandant = agru_mandant AND aaus_key_agru = agru_key_agru AND aaus_key_aaus = KeyAaus
JOIN dbo.arvk WITH (NOLOCK) ON arvk_mandant  = agru_mandant AND arvk_key_agru = agru_key_agru  AND arvk_key_aaus = aaus_key_aaus  
      AND arvk_pos_ref  = (SELECT MIN(arvk_pos_ref) 
                          FROM dbo.arvk 
                         WHERE arvk_mandant  =  agru_mandant
                           AND arvk_key_agru =  agru_key_agru
                           AND arvk_key_aaus =  aaus_key_aaus
                           AND arvk_pos_ref  >= ISNULL(aean_pos_ref, PosRef)
                           AND arvk_ab       =  (SELECT MAX(arvk_ab) 
                                                   FROM dbo.arvk 
                                                  WHERE arvk_mandant  =  agru_mandant
                                                    AND arvk_key_agru =  agru_key_agru
                                                    AND arvk_key_aaus =  aaus_key_aaus 
                                                    AND arvk_ab       <= GETDATE()))
      AND arvk_ab = (SELECT MAX(arvk_ab) 
                    FROM dbo.arvk 
                   WHERE arvk_mandant  = agru_mandant
                     AND arvk_key_agru = agru_key_agru
                     AND arvk_key_aaus = aaus_key_aaus 
                     AND arvk_ab <= GETDATE())
      AND arvk_key_fili = (SELECT MAX(arvk_key_fili) 
                          FROM dbo.arvk 
                         WHERE arvk_mandant  =  agru_mandant
                           AND arvk_key_agru =  agru_key_agru
                           AND arvk_key_aaus =  aaus_key_aaus
                           AND arvk_ab       = (SELECT MAX(arvk_ab) 
                                                  FROM dbo.arvk 
                                                 WHERE arvk_mandant  = agru_mandant
                                                   AND arvk_key_agru = agru_key_agru
                                                   AND arvk_key_aaus = aaus_key_aaus 
                                                   AND arvk_ab <= GETDATE()))
LEFT JOIN dbo.fili WITH (NOLOCK) ON fili_mandant = agru_mandant AND fili_key_fili = arvk_key_fili
WHERE arvk_key_fili IS NOT NULL
ORDER BY agru_matchcode, fili_fili, PosRef";
        }


        public IList<LoqaArtikelPreis> ErmittleArtikelPreise(ServerParameter serverparameter, string tabellenname)
        {
            // A null or empty table name returns null rather than an empty list, so callers must
            // check for null.
            if (string.IsNullOrEmpty(tabellenname))
            {
                return null;
            }
            // The name is wrapped in square brackets and every ] is doubled, so SQL Server reads
            // the whole value as one identifier; for example, a]b becomes [a]]b].
            var sqlStatement = string.Format(_SqlStatementErmittleLoqaArtikelPreisListe, "[" + tabellenname.Replace("]", "]]") + "]");
            return _HoleElementeFuer(serverparameter, sqlStatement, new IDataParameter[0]);
        }

        /// <summary>
        /// Erzeugt ein LoqaArtikelPreis aus dem Datensatz.
        /// </summary>
        public override LoqaArtikelPreis ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // Each row gives one price item in one store; rows of the same article are merged in
            // _LiesDatenInListeAus.
            var items = new List<LoqaFilialArtikel>()
            {
                new LoqaFilialArtikel
                {
                    // Same layout as the IposBarcode column: a six-digit article key plus a
                    // two-digit position, with unparsable values giving 0.
                    customerSizeId = _HoleLongwertFuerIposBarcode(datensatz, "IposBarcode"),
                    retailPrice = _ErmittleWert<decimal>(datensatz, "arvk_vk_akt"),
                    targetPrice = _ErmittleWert<decimal>(datensatz, "arvk_vk_soll"),
                    recommendedRetailPrice = _ErmittleEmpfPreis(datensatz)
                }
            };

            var stores = new List<LoqaFilialPreise>()
            {
                new LoqaFilialPreise
                {
                    // The int cast drops any fractional part of fili_fili.
                    customerStoreId = (int)_ErmittleWert<decimal>(datensatz, "fili_fili"),
                    items = items
                }
            };

            return new LoqaArtikelPreis
            {
                customerArticleId = _ErmittleWert<int>(datensatz, "agru_matchcode"),
                stores = stores
            };
        }

        /// <summary>
        /// Returns arvk_mond as the recommended price, falling back to the target price
        /// arvk_vk_soll when arvk_mond is null or below 0.001. For example, arvk_mond 0 with
        /// arvk_vk_soll 49.95 gives 49.95, while arvk_mond 59.90 is kept as is.
        /// </summary>
        private decimal _ErmittleEmpfPreis(IDataRecord datensatz)
        {
            var empfVkPreis = _ErmittleWert<decimal?>(datensatz, "arvk_mond");
            if (!empfVkPreis.HasValue || empfVkPreis < 0.001m)
            {
                return _ErmittleWert<decimal>(datensatz, "arvk_vk_soll");
            }
            return empfVkPreis.Value;
        }

        private long _HoleLongwertFuerIposBarcode(IDataRecord datensatz, string tabellenfeld)
        {
            // Convert.ToInt64 gives 0 for null; other parse failures are caught and also give 0.
            var barcode = _ErmittleWert<string>(datensatz, tabellenfeld);
            try
            {
                return Convert.ToInt64(barcode);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Folds the one-size objects together. A new article is added whole, a new store is
        /// appended to its article, and a known store receives the row's single item. Because each
        /// lookup searches the whole list, rows of one article need not be adjacent, but every
        /// lookup is linear.
        /// </summary>
        protected override void _LiesDatenInListeAus(IDataReader reader, IList<LoqaArtikelPreis> ergebnisliste)
        {
            while (reader.Read())
            {
                var datenObjekt = ErzeugeUndAktualisiereDatenObjektAus(reader);
                var ergebnisElement = ergebnisliste.FirstOrDefault(x => x.customerArticleId == datenObjekt.customerArticleId);
                if (ergebnisElement == null)
                {
                    ergebnisliste.Add(datenObjekt);
                }
                else
                {
                    // First() relies on each object from ErzeugeDatenObjektAus having exactly one
                    // store with one item.
                    var datenObjektStore = datenObjekt.stores.First();
                    var ergebnisElementStore = ergebnisElement.stores.FirstOrDefault(x => x.customerStoreId == datenObjektStore.customerStoreId);
                    if (ergebnisElementStore == null)
                    {
                        ergebnisElement.stores.Add(datenObjektStore);
                    }
                    else
                    {
                        ergebnisElementStore.items.Add(datenObjektStore.items.First());
                    }
                }
            }
        }

        protected override void _DefiniereGenerierteSqlStatements()
        {
            // Wird nicht benötigt
        }
        #endregion
    }
}

/*
 * Reads per-store stock levels for articles whose data changed after a given date and groups them
 * into one object per article. Each article holds its stores, and each store holds its sizes with
 * quantities. ErmittleArtikelbestaende binds @Mandant and @DatumLetzteAusfuehrung to the query
 * prepared in _DefiniereZusaetzlicheSqlStatements and runs it through _HoleElementeFuer.
 * ErzeugeDatenObjektAus turns each row into a one-article, one-store, one-size object, and
 * _LiesDatenInListeAus folds those objects together by article number and store number.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GlobaleDefinitionen;
using ElvoNex.Datenzugriff;


namespace ElvoNex.Implementationen.Exporte.Loqa
{
    ///<inheritdoc cref="ElvoNex.Implementationen.Exporte.Loqa.ILoqaArtikelBestandMapper" />
    ///<inheritdoc cref="ElvoNex.Datenzugriff.DatenMapperDto" />
    public class LoqaArtikelBestandMapper : DatenMapperDto<LoqaArtikelBestand>, ILoqaArtikelBestandMapper
    {
        #region Deklarationen

        /// <summary>
        /// Holds the stock query text; it stays null until _DefiniereZusaetzlicheSqlStatements
        /// assigns it.
        /// </summary>
        protected string _SqlStatementErmittleLoqaArtikelBestandsliste;

        #endregion

        #region generische Methodenimplementierungen

        /// <summary>
        /// The IposBarcode column joins the article key, left-padded to six digits, with the
        /// position, left-padded to two digits. For example, key 1234 and position 5 give 00123405,
        /// which later parses to 123405.
        /// </summary>
        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            // Rows come back ordered by article, store and position so the grouping in
            // _LiesDatenInListeAus receives each article's rows together. Rows with zero stock are
            // read too, so a size whose stock dropped to zero is sent with quantity 0.
            _SqlStatementErmittleLoqaArtikelBestandsliste =
            @"
SELECT DISTINCT agru_matchcode, fili_fili, 
RIGHT('000000' + CONVERT(VARCHAR(10), agru_key_agru), 6) + RIGHT('00' + CONVERT(VARCHAR(2), abes_pos_ref), 2) AS IposBarcode,
abes_m_bestand, abes_pos_ref
  FROM dbo.agru 	   
       LEFT JOIN dbo.aaus ON aaus_mandant = agru_mandant AND aaus_key_agru = agru_key_agru 
       LEFT JOIN dbo.attr ON attr_mandant = agru_mandant AND attr_key_agru = agru_key_agru AND attr_key_aaus = aaus_key_aaus 
	   LEFT JOIN dbo.abes ON abes_mandant = agru_mandant AND abes_key_agru = agru_key_agru AND abes_key_aaus = aaus_key_aaus AND abes_m_bestand IS NOT NULL AND abes_m_bestand >= 0
	   JOIN dbo.fili ON fili_mandant = agru_mandant AND fili_key_fili = abes_key_fili
 WHERE agru_mandant = @Mandant
   AND agru_deldat IS NULL 
   AND abes_m_bestand IS NOT NULL 
   AND abes_m_bestand >= 0
   AND ((agru_editdat > @DatumLetzteAusfuehrung) OR (aaus_editdat > @DatumLetzteAusfuehrung) OR (attr_editdat IS NOT NULL AND (attr_editdat > @DatumLetzteAusfuehrung) OR abes_editdat_bestand > @DatumLetzteAusfuehrung))   
order by agru_matchcode, fili_fili, abes_pos_ref";
        }

        /// <summary>
        /// Ermittelt anhand des übergebenen letzer Ausführungsdatums die Artikelbestände
        /// </summary>
        public IList<LoqaArtikelBestand> ErmittleArtikelbestaende(ServerParameter serverparameter, DateTime datumLetzteAusfuehrung)
        {
            var parameter = _ErstelleParameter(serverparameter.Mandant, datumLetzteAusfuehrung);
            return _HoleElementeFuer(serverparameter, _SqlStatementErmittleLoqaArtikelBestandsliste, parameter);
        }

        /// <summary>
        /// Erstellt die benötigten SQL-Parameter für das Ermitteln der Artikelbestände
        /// </summary>
        protected IDataParameter[] _ErstelleParameter(byte mandant, DateTime letzteAusfuehrung)
        {
            // These names must match the @Mandant and @DatumLetzteAusfuehrung placeholders in the
            // stock query, because the parameters are matched by name.
            return new IDataParameter[]
            {
                Abfragen.ErzeugeParameter("@Mandant", mandant),
                Abfragen.ErzeugeParameter("@DatumLetzteAusfuehrung", letzteAusfuehrung)
            };
        }

        /// <summary>
        /// Erzeugt ein LoqaArtikelBestand-Objekt anhand des DataRecords. Zwingend ist ein passendes SELECT-Statement.
        /// </summary>
        public override LoqaArtikelBestand ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // Each row yields exactly one size in one store; rows of the same article are merged
            // afterwards in _LiesDatenInListeAus.
            var items = new List<LoqaFilialArtikelbestand>()
            {
                new LoqaFilialArtikelbestand
                {
                    // A barcode that cannot be parsed as a number becomes 0 instead of aborting
                    // the read.
                    customerSizeId = _HoleLongwertFuerIposBarcode(datensatz, "IposBarcode"),
                    realQuantity = (int)_ErmittleWert<decimal>(datensatz, "abes_m_bestand"),
                }
            };

            var stores = new List<LoqaFilialBestand>()
            {
                new LoqaFilialBestand
                {
                    // fili_fili is read as decimal and cast to int, so any fractional part is
                    // dropped.
                    customerStoreId = (int)_ErmittleWert<decimal>(datensatz, "fili_fili"),
                    items = items
                }
            };

            return new LoqaArtikelBestand
            {
                customerArticleId = _ErmittleWert<int>(datensatz, "agru_matchcode"),
                stores = stores
            };
        }

        private long _HoleLongwertFuerIposBarcode(IDataRecord datensatz, string tabellenfeld)
        {
            // Convert.ToInt64 returns 0 for a null string; other parse failures, such as letters
            // or a value beyond the long range, are caught and also give 0.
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
        /// Merges the one-size objects. The first row of an article is added whole, a later row for
        /// a known store appends its size to that store, and a row for a new store appends the
        /// store. Example: rows (A, store 1, s1), (A, store 1, s2) and (A, store 2, s1) give
        /// article A with store 1 holding s1 and s2, and store 2 holding s1.
        /// </summary>
        protected override void _LiesDatenInListeAus(IDataReader reader, IList<LoqaArtikelBestand> ergebnisliste)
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
                    // First() relies on each object built by ErzeugeDatenObjektAus carrying one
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

/*
 * Reads dbo.lief rows of one mandant into LoqaLieferant objects. It keeps only rows with no
 * lief_deldat whose lief_key_lief appears as KeyLief in a table named at call time.
 * ErmittleLieferantStammdaten fills that name into the stored SQL template and binds the
 * parameters. The base class then turns each row into an object through ErzeugeDatenObjektAus.
 * _PruefeSchluesselFelder refuses any key check with NotSupportedException.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;

#endregion

namespace ElvoNex.Implementationen.Exporte.Loqa
{
	public class LoqaLieferantMapper : DatenMapperDto<LoqaLieferant>, ILoqaLieferantMapper
	{
        
        private String _SqlStatementErmittleLoqaLieferantStammdatenListe;

        protected override void _DefiniereGenerierteSqlStatements()
		{
		}

		protected override void _DefiniereZusaetzlicheSqlStatements()
		{
            // The {0} placeholder is filled by String.Format with the bracketed table name; the
            // LEFT JOINs keep rows without an eccl or adre match, leaving those columns NULL.
            _SqlStatementErmittleLoqaLieferantStammdatenListe =
                "SELECT lief_key_lief, lief_lief, lief_kurz, lief_ilnummer, adre_land, adre_ort, adre_plz, adre_strasse, adre_Hausnummer, eccl_id "+
                "FROM dbo.lief "+
                "LEFT JOIN dbo.eccl ON lief_ilnummer = eccl_gln " +
                "LEFT JOIN dbo.adre ON lief_mandant = adre_mandant AND lief_key_lief = adre_key_adre AND adre_typ = 1 AND adre_ansart = 1 "+
                "WHERE lief_mandant = @Mandant "+
                "AND lief_deldat IS NULL "+
                "AND EXISTS (Select DISTINCT(KeyLief) FROM dbo.{0} WHERE  KeyLief = lief_key_Lief)";
		}

        #region Eigene Methoden
        public IList<LoqaLieferant> ErmittleLieferantStammdaten(ServerParameter parameter, DateTime letzteAusfuehrung ,String tabellenname)
	    {
            // Only the table name is put into the text; mandant and date travel as parameters.
            String sqlStatement = String.Format(_SqlStatementErmittleLoqaLieferantStammdatenListe, _MaskiereTabellenname(tabellenname));
		    IDataParameter[] sqlParameter = _ErstelleParameter(parameter, letzteAusfuehrung);
	        var result = _HoleElementeFuer(parameter, sqlStatement, sqlParameter);
	        return result ?? new List<LoqaLieferant>();
	    }

	    private static String _MaskiereTabellenname(String tabellenname)
	    {
	        // Wraps the name in brackets and doubles any closing bracket, so "Liste]x" becomes
	        // "[Liste]]x]" and stays one identifier; null stays null, which String.Format inserts
	        // as an empty string.
	        return tabellenname == null ? null : "[" + tabellenname.Replace("]", "]]") + "]";
	    }

	    protected IDataParameter[] _ErstelleParameter(ServerParameter serverParameter, DateTime letzteAusfuehrung)
	    {
	        return new[]
	            {
	                Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
	                Abfragen.ErzeugeParameter("@DatumLetzteAusfuehrung", letzteAusfuehrung),
	            };
	    }

	    #endregion


        public override LoqaLieferant ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            return new LoqaLieferant
                             {
                               customerSupplierId = (int)_ErmittleWert<decimal>(datensatz, "lief_lief"),
                               customerSupplierBrinenexId = _HoleZahlenwertAusString(datensatz, "eccl_id"),
                               customerSupplierShortName = _ErmittleWert<string>(datensatz, "lief_kurz"),
                               customerSupplierGln = _ErmittleWert<string>(datensatz, "lief_ilnummer"),
                               customerSupplierCountry = _ErmittleWert<string>(datensatz, "adre_land") ,
                               customerSupplierCity = _ErmittleWert<string>(datensatz, "adre_ort"),
                               customerSupplierPostalCode = _ErmittleWert<string>(datensatz, "adre_plz"),
                               customerSupplierStreet = _ErmittleWert<string>(datensatz, "adre_strasse"),
                               customerSupplierHouseNo = _ErmittleWert<string>(datensatz, "adre_Hausnummer")
                             };
        }

        private int _HoleZahlenwertAusString(IDataRecord datensatz, string tabellenfeld)
        {
            string wert = _ErmittleWert<string>(datensatz, tabellenfeld);
            
            // Empty or non-numeric text, for example "12A", yields 0, while "42" yields 42.
            if (string.IsNullOrEmpty(wert))
            {
                return 0;
            }
            
            return Int32.TryParse(wert, out var wandlungswert) ? wandlungswert : 0;
        }

        protected override void _PruefeSchluesselFelder(LoqaLieferant element)
        {
            throw new NotSupportedException();
        }
	}
}

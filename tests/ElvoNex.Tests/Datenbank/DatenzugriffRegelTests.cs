/*
 * Checks, without a database, how FilterSql turns nested Filterkriterium trees into a WHERE
 * fragment with numbered parameters, and how DatenMapper converts raw column values. The FilterSql
 * cases compare the exact SQL text, so any change of spacing or brackets there breaks them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;
using Xunit;

namespace ElvoNex.Tests.Datenbank
{
    /// <summary>
    /// The rules under every mapper: filters to SQL, and reading values as the provider returns
    /// them.
    /// </summary>
    public class DatenzugriffRegelTests
    {
        /// <summary>
        /// Builds a criterion with FilterkriteriumFuer and then sets its children, so one criterion
        /// can carry both its own condition and nested criteria.
        /// </summary>
        private static Filterkriterium _K(Filtertyp typ, string op, string feld, object wert, params Filterkriterium[] unter)
        {
            var kriterium = Filterkriterium.FilterkriteriumFuer(typ, op, feld, wert);
            kriterium.FilterListe = new List<Filterkriterium>(unter);
            return kriterium;
        }

        /// <summary>
        /// A Gruppierung carries no field or operator, only members.
        /// </summary>
        private static Filterkriterium _Gruppe(params Filterkriterium[] unter)
        {
            return new Filterkriterium { Filtertyp = Filtertyp.Gruppierung, FilterListe = new List<Filterkriterium>(unter) };
        }

        [Fact]
        public void Gruppierungen_werden_zu_Oder_Bloecken_im_Platzhalter()
        {
            // Members of one group are joined with AND and sibling groups with OR, so the first
            // group gives F1 AND ((a AND b) OR (c)), and the two top groups are OR'd.
            var filter = new List<Filterkriterium>
            {
                new Filterkriterium
                {
                    Filtertyp = Filtertyp.Datenbank,
                    FilterListe = new List<Filterkriterium>
                    {
                        _Gruppe(_K(Filtertyp.Datenbank, Operator.Gleich, "fili_ilnummer", "F1"),
                                _Gruppe(_K(Filtertyp.Datenbank, Operator.GroesserGleich, "bkor_budat", 1), _K(Filtertyp.Datenbank, Operator.KleinerAls, "bkor_budat", 2)),
                                _Gruppe(_K(Filtertyp.Datenbank, Operator.GroesserGleich, "bkor_budat", 3))),
                        _Gruppe(_K(Filtertyp.Datenbank, Operator.Gleich, "fili_ilnummer", "F2"))
                    }
                }
            };
            var filterSql = new FilterSql();

            // The placeholder is replaced in place by AND plus the filter text, so GROUP BY stays
            // after it.
            var sql = filterSql.Anwenden("SELECT x FROM t WHERE a = 1 <<PlatzhalterWhere>> GROUP BY x", filter);

            Assert.Equal("SELECT x FROM t WHERE a = 1 AND (((fili_ilnummer = @FP1 AND ((bkor_budat >= @FP2 AND bkor_budat < @FP3) OR (bkor_budat >= @FP4))) OR (fili_ilnummer = @FP5))) GROUP BY x", sql);
            // Parameters are numbered from @FP1 in depth-first order of the tree, and each value
            // keeps its type: 1 stays an int and "F1" a string.
            Assert.Equal(new object[] { "F1", 1, 2, 3, "F2" }, new List<IDataParameter>(filterSql.Parameter).ConvertAll(x => x.Value));
        }

        [Fact]
        public void Einzeln_verbindet_mit_Oder_und_SelectIn_wird_als_Liste_eingesetzt()
        {
            // Each Einzeln child adds its own condition ANDed with its children, and sibling
            // Einzeln children are joined by OR.
            var haupt = _K(Filtertyp.Alle, Operator.Gleich, "kasb_mandant", 1,
                _K(Filtertyp.Einzeln, Operator.Gleich, "kasb_mandant", 1, _K(Filtertyp.Alle, Operator.SelectIn, "kasb_key_kast", "4, 60")),
                _K(Filtertyp.Einzeln, Operator.Gleich, "kasb_mandant", 1, _K(Filtertyp.Alle, Operator.Gleich, "kasb_kasse", 2)));

            var sql = new FilterSql().Anwenden("SELECT * FROM kasb WHERE kasb_mandant = @Mandant", new List<Filterkriterium> { haupt });

            // SelectIn writes its value straight into the text as an IN list and takes no
            // parameter, so @FP4 goes to the kasse value; the query's own @Mandant is left
            // untouched.
            Assert.Equal("SELECT * FROM kasb WHERE kasb_mandant = @Mandant AND (kasb_mandant = @FP1 AND ((kasb_mandant = @FP2 AND (kasb_key_kast IN (4, 60))) OR (kasb_mandant = @FP3 AND (kasb_kasse = @FP4))))", sql);
        }

        [Fact]
        public void Ohne_WHERE_wird_WHERE_angehaengt_und_leere_Filter_aendern_nichts()
        {
            // Without a placeholder or WHERE in the text, WHERE is appended, and a single
            // criterion gets no parentheses.
            Assert.Equal("SELECT * FROM dbo.eccl WHERE eccl_gln = @FP1", new FilterSql().Anwenden("SELECT * FROM dbo.eccl ", Filterkriterium.FilterkriterienFuer(Filtertyp.AND, Operator.Gleich, "eccl_gln", "4")));
            // An empty list leaves a text without a placeholder unchanged, and a null list removes
            // the placeholder but keeps both spaces around it.
            Assert.Equal("SELECT 1 GROUP BY x", new FilterSql().Anwenden("SELECT 1 GROUP BY x", new List<Filterkriterium>()));
            Assert.Equal("SELECT 1 WHERE a = 1  ORDER BY x", new FilterSql().Anwenden("SELECT 1 WHERE a = 1 <<PlatzhalterWhere>> ORDER BY x", null));
        }

        /// <summary>
        /// Derives from DatenMapper&lt;Exlo&gt; only to reach its protected _ErmittleWert.
        /// </summary>
        private class Leser : DatenMapper<Exlo>
        {
            public R Wert<R>(IDataRecord datensatz, string spalte)
            {
                return _ErmittleWert<R>(datensatz, spalte);
            }
        }

        [Fact]
        public void Werte_werden_umgewandelt_und_fehlende_Spalten_geben_den_Standard()
        {
            var tabelle = new DataTable();
            tabelle.Columns.Add("klein", typeof(short));
            tabelle.Columns.Add("tag", typeof(DateOnly));
            tabelle.Columns.Add("summe", typeof(long));
            tabelle.Columns.Add("leer", typeof(int));
            tabelle.Rows.Add((short)7, new DateOnly(2026, 3, 8), 1L, DBNull.Value);
            var datensatz = tabelle.CreateDataReader();
            datensatz.Read();
            var leser = new Leser();

            // Column names match regardless of case, and a short 7 narrows to a byte.
            Assert.Equal((byte)7, leser.Wert<byte>(datensatz, "KLEIN"));
            // A DateOnly becomes a DateTime at midnight.
            Assert.Equal(new DateTime(2026, 3, 8), leser.Wert<DateTime>(datensatz, "tag"));
            // A long 1 gives int 1 and also true as a bool.
            Assert.Equal(1, leser.Wert<int>(datensatz, "summe"));
            Assert.True(leser.Wert<bool>(datensatz, "summe"));
            // DBNull gives the type's default, 0 for int and null for int?, and a missing column
            // gives the default instead of throwing.
            Assert.Equal(0, leser.Wert<int>(datensatz, "leer"));
            Assert.Null(leser.Wert<int?>(datensatz, "leer"));
            Assert.Null(leser.Wert<string>(datensatz, "gibt_es_nicht"));
        }
    }
}

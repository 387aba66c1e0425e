/*
 * Used once per statement. Anwenden builds the condition through _Liste, which walks the criteria,
 * calls _Kriterium for each and recurses into nested FilterListe entries. _Bedingung turns one
 * field into text and records its value parameter. The collected Parameter list has to go onto the
 * same command as the returned text, because the names only count up inside one instance.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Turns a filter list into SQL: each criterion joins the one before it by its Filtertyp
    /// (Oder, Einzeln and CSharp with OR, the others with AND), consecutive Gruppierung siblings
    /// form one OR block, a FilterListe stands in brackets, values become @FP1, @FP2, ... in
    /// depth-first order and SelectIn lists are written as they are.
    /// </summary>
    internal class FilterSql
    {
        /// <summary>
        /// A statement holding this marker gets "AND ..." in its place, so the marker has to stand
        /// after an existing WHERE clause.
        /// </summary>
        public const string Platzhalter = "<<PlatzhalterWhere>>";

        private readonly List<IDataParameter> _Parameter = new List<IDataParameter>();

        public IList<IDataParameter> Parameter
        {
            get { return _Parameter; }
        }

        /// <summary>
        /// Fills the placeholder with "AND ...", or appends the filter with AND, or with WHERE when
        /// the statement has none.
        /// </summary>
        public string Anwenden(string sql, IList<Filterkriterium> filter)
        {
            var bedingung = _Liste(filter);
            if (sql.Contains(Platzhalter))
            {
                // With an empty filter, the marker is simply removed.
                return sql.Replace(Platzhalter, bedingung.Length == 0 ? string.Empty : "AND " + bedingung);
            }
            if (bedingung.Length == 0)
            {
                return sql;
            }
            // Example: "SELECT * FROM dbo.exlo WHERE exlo_mandant = @Mandant" with one criterion
            // on field x becomes "... @Mandant AND x <operator> @FP1". The search counts a WHERE
            // anywhere in the text, including subqueries.
            var hatWhere = System.Text.RegularExpressions.Regex.IsMatch(sql, @"\bWHERE\b", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            return sql.TrimEnd() + (hatWhere ? " AND " : " WHERE ") + bedingung;
        }

        private string _Liste(IList<Filterkriterium> filter)
        {
            var text = new StringBuilder();
            // A null list behaves like an empty one.
            if (filter == null)
            {
                return string.Empty;
            }
            for (var i = 0; i < filter.Count; i++)
            {
                var kriterium = filter[i];
                if (kriterium.Filtertyp == Filtertyp.Gruppierung)
                {
                    var block = new List<string>();
                    for (; i < filter.Count && filter[i].Filtertyp == Filtertyp.Gruppierung; i++)
                    {
                        block.Add(_Kriterium(filter[i]));
                    }
                    // The inner loop stops one past the last Gruppierung; stepping back lets the
                    // outer loop's increment land on that element.
                    i--;
                    _Verbinde(text, "AND", "(" + string.Join(" OR ", block.Where(x => x.Length > 0)) + ")");
                    continue;
                }
                // _Verbinde drops the connector of the first written part, so its Filtertyp has no
                // effect. For example, x, then y with Oder, then z with another type gives "x OR y
                // AND z".
                _Verbinde(text, _IstOder(kriterium.Filtertyp) ? "OR" : "AND", _Kriterium(kriterium));
            }
            return text.ToString();
        }

        private static void _Verbinde(StringBuilder text, string verbinder, string teil)
        {
            if (teil.Length == 0)
            {
                return;
            }
            if (text.Length > 0)
            {
                text.Append(' ').Append(verbinder).Append(' ');
            }
            text.Append(teil);
        }

        private static bool _IstOder(Filtertyp filtertyp)
        {
            return filtertyp == Filtertyp.Oder || filtertyp == Filtertyp.Einzeln || filtertyp == Filtertyp.CSharp;
        }

        private string _Kriterium(Filterkriterium kriterium)
        {
            var teile = new List<string>();
            if (!string.IsNullOrEmpty(kriterium.Tabellenfeld))
            {
                teile.Add(_Bedingung(kriterium));
            }
            var unterliste = _Liste(kriterium.FilterListe);
            if (unterliste.Length > 0)
            {
                teile.Add("(" + unterliste + ")");
            }
            // A field with a sub-list becomes "(condition AND (sub-list))", and the field's
            // parameter is numbered before those of the sub-list.
            return teile.Count > 1 ? "(" + string.Join(" AND ", teile) + ")" : string.Join(" AND ", teile);
        }

        private string _Bedingung(Filterkriterium kriterium)
        {
            var filterOperator = string.IsNullOrEmpty(kriterium.Operator) ? Operator.Gleich : kriterium.Operator;
            if (filterOperator == Operator.SelectIn)
            {
                return string.Format("{0} IN ({1})", kriterium.Tabellenfeld, kriterium.Wert);
            }
            // Numbers follow the parameters made so far; SelectIn uses none, so a SelectIn
            // followed by a plain criterion yields only @FP1.
            var name = "@FP" + (_Parameter.Count + 1);
            _Parameter.Add(Abfragen.ErzeugeParameter(name, kriterium.Wert));
            return string.Format("{0} {1} {2}", kriterium.Tabellenfeld, filterOperator, name);
        }
    }
}

/*
 * Builds filter criteria as plain objects. The column comes either from a name or from a lambda
 * whose member name is taken. Single criteria start with an empty sub-list, and the list variants
 * wrap one criterion in a new list.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// One condition of a filter (column, operator, value) and/or a list of sub-conditions.
    /// </summary>
    public class Filterkriterium
    {
        public Filtertyp Filtertyp { get; set; }
        public string Operator { get; set; }
        public string Tabellenfeld { get; set; }
        public object Wert { get; set; }
        /// <summary>
        /// The factories set this to an empty list; an object built with new and no initializer
        /// leaves it null.
        /// </summary>
        public IList<Filterkriterium> FilterListe { get; set; }

        public static Filterkriterium FilterkriteriumFuer(Filtertyp filtertyp, string filterOperator, string tabellenfeld, object wert)
        {
            return new Filterkriterium
            {
                Filtertyp = filtertyp,
                Operator = filterOperator,
                Tabellenfeld = tabellenfeld,
                Wert = wert,
                FilterListe = new List<Filterkriterium>()
            };
        }

        /// <summary>
        /// The column is the name of the member the expression reads, e.g. x => x.kasb_kasse.
        /// </summary>
        public static Filterkriterium FilterkriteriumFuer<T>(Filtertyp filtertyp, string filterOperator, Expression<Func<T, object>> feld, object wert)
        {
            // The lambda never runs; only its expression tree is read for the member name.
            return FilterkriteriumFuer(filtertyp, filterOperator, _ErmittleFeldname(feld), wert);
        }

        public static List<Filterkriterium> FilterkriterienFuer(Filtertyp filtertyp, string filterOperator, string tabellenfeld, object wert)
        {
            return new List<Filterkriterium> { FilterkriteriumFuer(filtertyp, filterOperator, tabellenfeld, wert) };
        }

        public static List<Filterkriterium> FilterkriterienFuer<T>(Filtertyp filtertyp, string filterOperator, Expression<Func<T, object>> feld, object wert)
        {
            return new List<Filterkriterium> { FilterkriteriumFuer(filtertyp, filterOperator, feld, wert) };
        }

        private static string _ErmittleFeldname<T>(Expression<Func<T, object>> feld)
        {
            // A value-type member such as an int is boxed to object, so the body is a Convert node
            // around the member access; this unwraps it.
            var rumpf = feld.Body is UnaryExpression umwandlung ? umwandlung.Operand : feld.Body;
            // Any other body, such as a method call or a constant, fails this cast with
            // InvalidCastException. A path like x => x.a.b yields only "b".
            return ((MemberExpression)rumpf).Member.Name;
        }
    }
}

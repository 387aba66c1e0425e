// Stand-in for SQL Server: rewrites the T-SQL constructs this code uses into PostgreSQL.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    /// <summary>
    /// Text rewrites from T-SQL to PostgreSQL. Functions and types that only need a definition
    /// live in compat.sql.
    /// </summary>
    public static class TSqlUmschreiber
    {
        private const RegexOptions _Optionen = RegexOptions.IgnoreCase | RegexOptions.CultureInvariant;

        public static string Umschreiben(string sql)
        {
            if (string.IsNullOrWhiteSpace(sql))
            {
                return sql;
            }

            if (Regex.IsMatch(sql, @"\bCREATE\s+TABLE\b", _Optionen))
            {
                sql = Regex.Replace(sql, @"\bbit\b", "boolean", _Optionen);
            }
            sql = Regex.Replace(sql, @"\s+WITH\s*\(\s*NOLOCK\s*\)", string.Empty, _Optionen);
            // SQL Server accepts a quoted string as a column alias and PostgreSQL does not, so the
            // quotes are dropped.
            sql = Regex.Replace(sql, @"\bAS\s+'([^']*)'", "AS $1", _Optionen);
            sql = Regex.Replace(sql, @"\[([^\]\r\n]+)\]", "$1");
            sql = Regex.Replace(sql, @"IF\s+OBJECT_ID\s*\(\s*N?'[^']*'\s*\)\s+IS\s+NOT\s+NULL\s+DROP\s+TABLE\s+([\w.#]+)", "DROP TABLE IF EXISTS $1", _Optionen);
            sql = Regex.Replace(sql, @"IF\s+EXISTS\s*\(\s*SELECT\s+\*\s+FROM\s+sys\.objects\s+WHERE\s+(?:[^()]|\([^()]*(?:\([^()]*\))?[^()]*\))*\)\s*DROP\s+TABLE\s+([\w.#]+)", "DROP TABLE IF EXISTS $1", _Optionen);
            sql = Regex.Replace(sql, @"\bINTO\s+#(\w+)", "INTO TEMP $1", _Optionen);
            sql = Regex.Replace(sql, @"#(\w+)", "$1");
            sql = Regex.Replace(sql, @"\bDROP\s+TABLE\s+(?:IF\s+EXISTS\s+)?([\w.]+)\s*;?", "; DROP TABLE IF EXISTS $1;", _Optionen);
            sql = Regex.Replace(sql, @"(SELECT\b(?:(?!;).)*?\bINTO\s+TEMP\s+(\w+))", "DROP TABLE IF EXISTS $2; $1", _Optionen | RegexOptions.Singleline);
            // T-SQL lets INSERT go without INTO; PostgreSQL requires it.
            sql = Regex.Replace(sql, @"\bINSERT\s+(?!INTO\b)", "INSERT INTO ", _Optionen);
            sql = Regex.Replace(sql, @"\b(DATEADD|DATEDIFF)\s*\(\s*(\w+)\s*,", "$1('$2',", _Optionen);
            sql = _ErsetzeConvert(sql);
            sql = _ErsetzeTop(sql);
            return sql.Trim().TrimStart(';');
        }

        /// <summary>
        /// CONVERT(type, expr[, style]) becomes CAST(expr AS type); a bare varchar takes SQL Server's
        /// default length 30.
        /// </summary>
        private static string _ErsetzeConvert(string sql)
        {
            var treffer = Regex.Match(sql, @"\bCONVERT\s*\(", _Optionen);
            while (treffer.Success)
            {
                var start = treffer.Index + treffer.Length;
                var argumente = _TeileArgumente(sql, start, out var ende);
                var typ = argumente[0].Trim();
                if (typ.Equals("varchar", StringComparison.OrdinalIgnoreCase))
                {
                    typ = "varchar(30)";
                }
                var ausdruck = _ErsetzeConvert(argumente[1].Trim());
                if (argumente.Count > 2)
                {
                    ausdruck = string.Format("mssql_style({0}, {1})", ausdruck, argumente[2].Trim());
                }
                var ersatz = string.Format("CAST({0} AS {1})", ausdruck, typ);
                sql = sql.Substring(0, treffer.Index) + ersatz + sql.Substring(ende + 1);
                treffer = Regex.Match(sql, @"\bCONVERT\s*\(", _Optionen);
            }
            return sql;
        }

        private static List<string> _TeileArgumente(string sql, int start, out int ende)
        {
            var argumente = new List<string>();
            var tiefe = 0;
            var inText = false;
            var teil = new StringBuilder();
            for (var i = start; i < sql.Length; i++)
            {
                var zeichen = sql[i];
                if (zeichen == '\'')
                {
                    inText = !inText;
                }
                else if (!inText && zeichen == '(')
                {
                    tiefe++;
                }
                else if (!inText && zeichen == ')')
                {
                    if (tiefe == 0)
                    {
                        argumente.Add(teil.ToString());
                        ende = i;
                        return argumente;
                    }
                    tiefe--;
                }
                else if (!inText && tiefe == 0 && zeichen == ',')
                {
                    argumente.Add(teil.ToString());
                    teil.Clear();
                    continue;
                }
                teil.Append(zeichen);
            }
            throw new InvalidOperationException("CONVERT ohne schließende Klammer: " + sql);
        }

        /// <summary>
        /// SELECT [DISTINCT] TOP n becomes a LIMIT n at the end of the statement.
        /// </summary>
        private static string _ErsetzeTop(string sql)
        {
            // Only the first SELECT TOP is rewritten, and its LIMIT goes at the very end of the
            // text; SQL Server limits only that SELECT, so the two agree only when that SELECT
            // runs to the end of the text.
            var treffer = Regex.Match(sql, @"\bSELECT\s+(DISTINCT\s+)?TOP\s+(\d+)\s+", _Optionen);
            if (!treffer.Success)
            {
                return sql;
            }
            var ersatz = "SELECT " + treffer.Groups[1].Value;
            return sql.Substring(0, treffer.Index) + ersatz + sql.Substring(treffer.Index + treffer.Length).TrimEnd().TrimEnd(';') + " LIMIT " + treffer.Groups[2].Value;
        }
    }
}

/*
 * Base class of all export segments, offering a helper that escapes EDIFACT service characters in
 * free values.
 */
using System;

namespace ElvoNex.Implementationen.Exporte
{
    public abstract class Segment
    {
        /// <summary>
        /// ? is doubled first so that the ? added before +, : and ' is not doubled again; for
        /// example, a+b? becomes a?+b??. Null or empty input is returned unchanged.
        /// </summary>
        public string ErsetzeSonderzeichen(string wert)
        {
            if (!String.IsNullOrEmpty(wert))
            {
                return wert
                    .Replace("?", "??")
                    .Replace("+", "?+")
                    .Replace(":", "?:")
                    .Replace("'", "?'");
            }

            return wert;
        }
    }
}

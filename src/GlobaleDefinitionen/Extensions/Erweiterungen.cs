using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace GlobaleDefinitionen.Extensions
{
    /// <summary>
    /// Small helpers on lists and texts.
    /// </summary>
    public static class Erweiterungen
    {
        /// <summary>
        /// False for null or an empty list.
        /// </summary>
        public static bool HatElemente<T>(this IEnumerable<T> liste)
        {
            return liste != null && liste.Any();
        }

        /// <summary>
        /// Same days in the same order; two null lists are equal.
        /// </summary>
        public static bool IstGleich(this IList<DateTime> liste, IList<DateTime> andere)
        {
            if (liste == null || andere == null)
            {
                return liste == andere;
            }
            return liste.SequenceEqual(andere);
        }

        public static void Each<T>(this IEnumerable<T> liste, Action<T> aktion)
        {
            foreach (var element in liste)
            {
                aktion(element);
            }
        }

        /// <summary>
        /// Cuts the text to at most the given length; null stays null.
        /// </summary>
        public static string KuerzeAuf(this string text, int laenge)
        {
            return text != null && text.Length > laenge ? text.Substring(0, laenge) : text;
        }

        /// <summary>
        /// Lays the text into a mask: each '#' takes the next character, every other mask
        /// character is copied; characters left over are appended.
        /// </summary>
        public static string FormatiereAus(this string text, string maske)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(maske))
            {
                return text;
            }

            var ergebnis = new StringBuilder();
            var position = 0;
            foreach (var zeichen in maske)
            {
                if (position >= text.Length)
                {
                    break;
                }
                ergebnis.Append(zeichen == '#' ? text[position++] : zeichen);
            }
            return ergebnis.Append(text.Substring(position)).ToString();
        }
    }
}

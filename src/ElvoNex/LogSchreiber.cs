/*
 * Formats log entries as single console lines; both exception overloads end in SchreibeLogEintrag,
 * and the error-object method logs only when errors exist, returning the object unchanged.
 */
using System;
using GlobaleDefinitionen;

namespace ElvoNex
{
    /// <summary>
    /// Writes the log: one line per entry to the console.
    /// </summary>
    public static class LogSchreiber
    {
        public static void SchreibeLogEintrag(LogLevel level, string text, string userId, string quelle, Exception ausnahme = null)
        {
            // The timestamp uses DateTime.Now rather than DatumsHelper.Jetzt, so a replaced test
            // clock does not change it.
            var zeile = string.Format("{0:yyyy-MM-dd HH:mm:ss} {1} [{2}] {3}: {4}", DateTime.Now, level, userId, quelle, text);
            if (ausnahme != null)
            {
                zeile += " | " + ausnahme.GetType().Name + ": " + ausnahme.Message;
            }
            // Replacing Environment.NewLine keeps multi-line texts, such as joined FehlerListe
            // messages, on one console line.
            Console.WriteLine(zeile.Replace(Environment.NewLine, " | "));
        }

        public static void SchreibeException(Exception ausnahme, string userId, string quelle)
        {
            SchreibeException(LogLevel.Error, ausnahme, userId, quelle);
        }

        public static void SchreibeException(LogLevel level, Exception ausnahme, string userId, string quelle)
        {
            // The exception message is written twice: once as the text, and again after the
            // exception type name.
            SchreibeLogEintrag(level, ausnahme.Message, userId, quelle, ausnahme);
        }

        /// <summary>
        /// Logs the messages of the error object, when it has any, and hands it back.
        /// </summary>
        public static FehlerObjekt SchreibeLogEintragUndGebeFehlerObjektZurueck(ServerParameter parameter, FehlerObjekt fehlerObjekt)
        {
            if (fehlerObjekt != null && fehlerObjekt.HatFehler())
            {
                // A null parameter gives a null user id, which prints as empty brackets.
                SchreibeLogEintrag(LogLevel.Error, fehlerObjekt.ToString(), parameter?.UserId, "FehlerObjekt");
            }
            return fehlerObjekt;
        }
    }
}

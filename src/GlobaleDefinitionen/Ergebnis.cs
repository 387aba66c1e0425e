/*
 * Pairs a content value with a FehlerObjekt. Success means that FehlerObjekt holds no messages.
 * Instances come only from the static factories, because the setters are private.
 */
namespace GlobaleDefinitionen
{
    /// <summary>
    /// The answer of a service call: its content on success, else the errors.
    /// </summary>
    public class Ergebnis<T>
    {
        public T Inhalt { get; private set; }
        public FehlerObjekt Fehler { get; private set; }

        public bool Erfolgreich()
        {
            // Every factory assigns Fehler. The result counts as successful whenever that
            // FehlerObjekt holds no messages, whatever Inhalt is.
            return !Fehler.HatFehler();
        }

        public static Ergebnis<T> Erfolg(T inhalt)
        {
            return new Ergebnis<T> { Inhalt = inhalt, Fehler = new FehlerObjekt() };
        }

        public static Ergebnis<T> Fehlschlag(string fehlermeldung)
        {
            return Fehlschlag(new FehlerObjekt(fehlermeldung));
        }

        /// <summary>
        /// A failure may still carry content; Erfolgreich ignores it.
        /// </summary>
        public static Ergebnis<T> Fehlschlag(string fehlermeldung, T inhalt)
        {
            return new Ergebnis<T> { Inhalt = inhalt, Fehler = new FehlerObjekt(fehlermeldung) };
        }

        public static Ergebnis<T> Fehlschlag(FehlerObjekt fehler)
        {
            // The content becomes default(T), which is null for reference types and 0 for int.
            return Fehlschlag(fehler, default(T));
        }

        /// <summary>
        /// A FehlerObjekt without messages passed in here gives a result that still counts as
        /// successful.
        /// </summary>
        public static Ergebnis<T> Fehlschlag(FehlerObjekt fehler, T inhalt)
        {
            return new Ergebnis<T> { Inhalt = inhalt, Fehler = fehler };
        }

        public static Ergebnis<T> UnerwarteterFehler(string fehlermeldung)
        {
            // Builds the same result as Fehlschlag with a message; nothing marks it as unexpected.
            return Fehlschlag(fehlermeldung);
        }
    }
}

/*
 * Collects error messages in a FehlerListe, and no messages means success. The constructors that
 * take a message add one Fehler at once, so such an object always reports HatFehler as true. The
 * display text falls back to the joined messages when none was given.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// Collects the errors of one operation; without messages it stands for success.
    /// </summary>
    public class FehlerObjekt : IFehlerObjekt
    {
        /// <summary>
        /// This stays null after the parameterless constructor, so Anzeigetext then joins the
        /// messages.
        /// </summary>
        private readonly string _Anzeigetext;

        public FehlerListe Fehlermeldungen { get; } = new FehlerListe();

        public FehlerObjekt()
        {
        }

        /// <summary>
        /// Uses the same text as both display text and message, without an error number.
        /// </summary>
        public FehlerObjekt(string fehlermeldung)
            : this(fehlermeldung, fehlermeldung, null)
        {
        }

        public FehlerObjekt(string anzeigetext, string fehlermeldung, FehlerNummer? fehlernummer)
        {
            _Anzeigetext = anzeigetext;
            // The Fehler is added even when fehlermeldung is null, so FehlerObjekt(null) still
            // reports an error.
            Fehlermeldungen.Add(new Fehler { Fehlermeldung = fehlermeldung, Fehlernummer = fehlernummer });
        }

        public bool HatFehler()
        {
            return Fehlermeldungen.Any();
        }

        /// <summary>
        /// The text for the user: the one given, else the messages.
        /// </summary>
        public string Anzeigetext()
        {
            // For example, after Add("a") and Add("b") on an object built without arguments, this
            // gives "a" and "b" on separate lines.
            return _Anzeigetext ?? Fehlermeldungen.ToString();
        }

        public void Add(string meldung, Exception ausnahme = null)
        {
            Fehlermeldungen.Add(meldung, ausnahme);
        }

        public void AddRange(FehlerObjekt fehlerObjekt)
        {
            // A null FehlerObjekt is skipped by FehlerListe.AddRange and adds nothing.
            Fehlermeldungen.AddRange(fehlerObjekt);
        }

        public void AddRange(IEnumerable<Fehler> fehler)
        {
            Fehlermeldungen.AddRange(fehler);
        }

        public override string ToString()
        {
            return Fehlermeldungen.ToString();
        }
    }
}

using System;
using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// The error messages of a FehlerObjekt; a message is added as text, with or without its
    /// exception.
    /// </summary>
    public class FehlerListe : List<Fehler>
    {
        public void Add(string meldung, Exception ausnahme = null)
        {
            Add(new Fehler { Fehlermeldung = ausnahme == null ? meldung : meldung + ": " + ausnahme.Message });
        }

        public void AddRange(FehlerObjekt fehlerObjekt)
        {
            if (fehlerObjekt != null)
            {
                AddRange(fehlerObjekt.Fehlermeldungen);
            }
        }

        public override string ToString()
        {
            return string.Join(Environment.NewLine, this);
        }
    }
}

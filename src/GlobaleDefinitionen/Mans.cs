/*
 * Client master row keyed by the client number: identity, key and ID all come from mans_mandant,
 * while the GLN serves as the display text.
 */
using System;
using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// Client master row: the client's GLN and home currency.
    /// </summary>
    public class Mans : AbbildungBasis
    {
        public byte mans_mandant { get; set; }
        public string mans_ilnummer { get; set; }
        public string mans_hauswaer { get; set; }

        public override IComparable Kennzeichen
        {
            get { return mans_mandant; }
        }

        public override object Schluessel
        {
            get { return mans_mandant; }
        }

        public override string Bezeichnung
        {
            get { return mans_ilnummer; }
        }

        /// <summary>
        /// The ID holds a single column, mans_mandant, with its value; the GLN and currency play no
        /// part in it.
        /// </summary>
        protected override Dictionary<string, object> _ErmittleID()
        {
            return ErzeugeID("mans_mandant", mans_mandant);
        }
    }
}

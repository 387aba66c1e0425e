/*
 * Day report row of a till, keyed by the closing key kasb_key_kast alone. Branch number, till
 * name, branch short name and currency come along for display.
 */
using System;
using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// A closed day report of a till (table kasb).
    /// </summary>
    public class Tagesbericht : AbbildungBasis
    {
        public byte kasb_mandant { get; set; }
        public int kasb_key_fili { get; set; }
        /// <summary>
        /// Unlike the kasb_ columns, fili_fili is a decimal and carries a fili prefix; it sits next
        /// to the int branch key kasb_key_fili.
        /// </summary>
        public decimal fili_fili { get; set; }
        public byte kasb_kasse { get; set; }
        public int kasb_key_kast { get; set; }
        public string kasb_kasse_id { get; set; }
        /// <summary>
        /// kasb_fuer_tag, kasb_von and kasb_bis are nullable, whereas kasb_anlagedatum always has a
        /// value.
        /// </summary>
        public DateTime? kasb_fuer_tag { get; set; }
        public string kasb_kass_bez { get; set; }
        public string kasb_fili_kurz { get; set; }
        public DateTime? kasb_von { get; set; }
        public DateTime? kasb_bis { get; set; }
        public string kasb_waer { get; set; }
        public DateTime kasb_anlagedatum { get; set; }

        public override IComparable Kennzeichen
        {
            get { return kasb_key_kast; }
        }

        public override object Schluessel
        {
            get { return kasb_key_kast; }
        }

        public override string Bezeichnung
        {
            get { return kasb_kass_bez; }
        }

        /// <summary>
        /// The ID uses only kasb_key_kast, not the client, branch or till columns that the Kasb
        /// filter columns include.
        /// </summary>
        protected override Dictionary<string, object> _ErmittleID()
        {
            return ErzeugeID("kasb_key_kast", kasb_key_kast);
        }
    }
}

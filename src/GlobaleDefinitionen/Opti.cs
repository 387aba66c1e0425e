/*
 * ERP option row. Its number serves as identity and key, while the stored ID pairs that number
 * with the PC name.
 */
using System;
using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// One option of the ERP (table opti): a value by number, system-wide or for one PC.
    /// </summary>
    public class Opti : AbbildungBasis
    {
        public int opti_option { get; set; }
        public string opti_pcname { get; set; }
        public string opti_bezeichnung { get; set; }
        public string opti_typ { get; set; }
        /// <summary>
        /// The value is always stored as text; OptiImplementation parses it into an int or a
        /// DateTime on read.
        /// </summary>
        public string opti_wert { get; set; }
        public bool opti_systemweit { get; set; }
        public DateTime opti_editdat { get; set; }

        public override IComparable Kennzeichen
        {
            get { return opti_option; }
        }

        public override object Schluessel
        {
            get { return opti_option; }
        }

        public override string Bezeichnung
        {
            get { return opti_bezeichnung; }
        }

        /// <summary>
        /// Kennzeichen and Schluessel use only the number, but the ID includes the PC name, so rows
        /// with the same number for different PCs have distinct IDs.
        /// </summary>
        protected override Dictionary<string, object> _ErmittleID()
        {
            return ErzeugeID("opti_option", opti_option, "opti_pcname", opti_pcname);
        }
    }
}

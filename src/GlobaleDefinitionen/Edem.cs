/*
 * Maps one upload target row. edem_edem serves as sort key, key and record id, and edem_format is
 * the display name.
 */
using System;
using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// Upload target of an interface format: FTP server, port, login and folders.
    /// </summary>
    public class Edem : AbbildungBasis
    {
        public decimal edem_edem { get; set; }
        public string edem_format { get; set; }
        public string edem_Server1 { get; set; }
        public int edem_port { get; set; }
        public string edem_benutzer { get; set; }
        public string edem_passwort { get; set; }
        public string edem_Pfad { get; set; }
        public string edem_Pfad_bilder { get; set; }

        public override IComparable Kennzeichen
        {
            // Kennzeichen, Schluessel and the record id all come from edem_edem, so rows with
            // equal edem_edem values cannot be told apart by key.
            get { return edem_edem; }
        }

        public override object Schluessel
        {
            get { return edem_edem; }
        }

        public override string Bezeichnung
        {
            get { return edem_format; }
        }

        /// <summary>
        /// The record id has one column, edem_edem, with its current value.
        /// </summary>
        protected override Dictionary<string, object> _ErmittleID()
        {
            return ErzeugeID("edem_edem", edem_edem);
        }
    }
}

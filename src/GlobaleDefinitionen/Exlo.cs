/*
 * Maps one export log row. The Mandant property reads and writes exlo_mandant. The three identity
 * members all return empty text, and the record id is the file number exlo_dateinr alone.
 */
using System;
using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// Export log entry: one row per written export file, with its numbers, the period and the
    /// last booking number it covers.
    /// </summary>
    public class Exlo : AbbildungBasis
    {
        public byte exlo_mandant { get; set; }
        public string exlo_empfaenger { get; set; }
        public string exlo_exportgruppe { get; set; }
        public string exlo_exporttyp { get; set; }
        public string exlo_lieferant { get; set; }
        /// <summary>
        /// The file number is the only value in the record id.
        /// </summary>
        public int exlo_dateinr { get; set; }
        public int exlo_nachrichtennr { get; set; }
        public int exlo_bkor_nummer_bis { get; set; }
        public DateTime exlo_zeitraum_von { get; set; }
        public DateTime exlo_zeitraum_bis { get; set; }
        public DateTime exlo_sendedatum { get; set; }

        public byte Mandant
        {
            get { return exlo_mandant; }
            set { exlo_mandant = value; }
        }

        public override IComparable Kennzeichen
        {
            // Kennzeichen, Schluessel and Bezeichnung are empty for every row, so they cannot tell
            // two log rows apart.
            get { return string.Empty; }
        }

        public override object Schluessel
        {
            get { return string.Empty; }
        }

        public override string Bezeichnung
        {
            get { return string.Empty; }
        }

        protected override Dictionary<string, object> _ErmittleID()
        {
            // The id holds exlo_dateinr only; mandant, group, type and supplier are not part of
            // it.
            return ErzeugeID("exlo_dateinr", exlo_dateinr);
        }
    }
}

/*
 * Export script row keyed by its script file name, which serves as its identity, key, display text
 * and ID.
 */
using System;
using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// An SQL script to export: its file, frequency (1 daily, 2 weekly on scri_wochentag, 0 =
    /// Sunday), last run and upload target.
    /// </summary>
    public class Scri : AbbildungBasis
    {
        public byte scri_mandant { get; set; }
        public string scri_script { get; set; }
        public byte scri_frequenz { get; set; }
        /// <summary>
        /// This field is nullable because the weekday only matters for weekly frequency 2.
        /// </summary>
        public byte? scri_wochentag { get; set; }
        public DateTime? scri_letzteausfuehrung { get; set; }
        public bool scri_csvdateiname_mit_datum { get; set; }
        public bool scri_ergebnis_mit_kopf { get; set; }
        /// <summary>
        /// This is a nullable decimal of the same kind as the edem_edem number that
        /// DateiHochlader.EdemEdem and EdemImplementation.HoleFuer take; null means no target is
        /// set.
        /// </summary>
        public decimal? scri_edem_edem { get; set; }
        public bool scri_autoscript { get; set; }

        public override IComparable Kennzeichen
        {
            get { return scri_script; }
        }

        public override object Schluessel
        {
            get { return scri_script; }
        }

        public override string Bezeichnung
        {
            get { return scri_script; }
        }

        /// <summary>
        /// Since the ID is the script name alone, two rows for different clients with the same
        /// script name share one ID.
        /// </summary>
        protected override Dictionary<string, object> _ErmittleID()
        {
            return ErzeugeID("scri_script", scri_script);
        }
    }
}

/*
 * Holds one booking line for a client: record tag, gross amount, contra account, receipt number
 * and date, account, cost centre and currency. Equality and hashing cover all nine properties in
 * declaration order. Equals(object) passes to the typed Equals after null, reference and
 * exact-type checks. ToString gives a one-line readable form, while the inherited identity members
 * throw NotSupportedException.
 */
using System;
using System.Collections.Generic;

namespace ElvoNex.Implementationen.Exporte.Abbildungen
{
    /// <summary>
    /// Abbildung für den SIMBA-Export
    /// </summary>
    public class SimbaExport : GlobaleDefinitionen.AbbildungBasis, GlobaleDefinitionen.IAbbildung, IEquatable<SimbaExport>
    {
        /// <summary>
        /// Mandantennummer, typischerweise 0
        /// </summary>
        public byte Mandant { get; set; }
        /// <summary>
        /// Immer KV
        /// </summary>
        public string SatzKennung { get; set; }
        /// <summary>
        /// Bruttobetrag des Vorgangs
        /// </summary>
        public decimal Buchungsbetrag { get; set; }
        /// <summary>
        /// Gegenkonto z.B. 9031 (EkoTex-Forderungskonto)
        /// </summary>
        public int Gegenkonto { get; set; }
        /// <summary>
        /// Belegnummer in EkoTex
        /// </summary>
        public string BelegNummer { get; set; }
        /// <summary>
        /// Durchweg Belegdatum
        /// </summary>
        public DateTime BelegDatum { get; set; }
        /// <summary>
        /// Erlöskonto (183, 813 oder 823)
        /// </summary>
        public int Konto { get; set; }
        /// <summary>
        /// Konstante 0
        /// </summary>
        public int Kostenstelle { get; set; }
        /// <summary>
        /// Immer EUR - Keine Fremdwährung
        /// </summary>
        public string Waehrung { get; set; }

        /// <summary>
        /// Lists eight of the nine properties; Mandant is not in the text. Buchungsbetrag and
        /// BelegDatum are formatted with the current culture, because no format provider is passed
        /// to string.Format.
        /// </summary>
        public override string ToString()
        {
            return string.Format("SatzKennung {0}, Buchungsbetrag {1}, Gegenkonto {2}, BelegNummer {3}, BelegDatum {4}, Konto {5}, Kostenstelle {6}, Waehrung {7}",
                SatzKennung, Buchungsbetrag, Gegenkonto, BelegNummer, BelegDatum, Konto, Kostenstelle, Waehrung);
        }

        /// <summary>
        /// No ID is produced. This method and Kennzeichen, Schluessel and Bezeichnung each throw
        /// NotSupportedException on access.
        /// </summary>
        protected override Dictionary<string, object> _ErmittleID()
        {
            throw new NotSupportedException();
        }

        public override IComparable Kennzeichen
        {
            get { throw new NotSupportedException(); }
        }

        public override object Schluessel
        {
            get { throw new NotSupportedException(); }
        }

        public override string Bezeichnung
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Compares all nine properties, Mandant first. SatzKennung, BelegNummer and Waehrung match
        /// when both are null and are compared ordinally and case-sensitively, so "EUR" and "eur"
        /// differ.
        /// </summary>
        public bool Equals(SimbaExport other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return Mandant == other.Mandant && string.Equals(SatzKennung, other.SatzKennung) && Buchungsbetrag == other.Buchungsbetrag && Gegenkonto == other.Gegenkonto && string.Equals(BelegNummer, other.BelegNummer) && BelegDatum.Equals(other.BelegDatum) && Konto == other.Konto && Kostenstelle == other.Kostenstelle && string.Equals(Waehrung, other.Waehrung);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires an exact type match, so a derived instance is never equal to a SimbaExport.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((SimbaExport)obj);
        }

        /// <summary>
        /// Combines the fields in Equals order, multiplying the running value by 397 and XORing in
        /// the next hash. Example with Mandant 0 and SatzKennung null: the seed is 0 and 0 * 397
        /// XOR 0 stays 0, so those two fields add nothing. The int fields Gegenkonto, Konto and
        /// Kostenstelle enter as their own values.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = Mandant.GetHashCode();
                hashCode = (hashCode * 397) ^ (SatzKennung != null ? SatzKennung.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ Buchungsbetrag.GetHashCode();
                hashCode = (hashCode * 397) ^ Gegenkonto;
                hashCode = (hashCode * 397) ^ (BelegNummer != null ? BelegNummer.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ BelegDatum.GetHashCode();
                hashCode = (hashCode * 397) ^ Konto;
                hashCode = (hashCode * 397) ^ Kostenstelle;
                hashCode = (hashCode * 397) ^ (Waehrung != null ? Waehrung.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}

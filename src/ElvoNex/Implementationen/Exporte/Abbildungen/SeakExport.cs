/*
 * Holds one receipt-level sales record: client, posting date, branch, goods group, receipt id,
 * seller number, revenue, gross profit and article count. Equality covers all nine properties.
 * Equals(object) passes to the typed Equals after null, reference and exact-type checks, and
 * GetHashCode combines the same nine fields in the same order. The inherited identity members
 * throw, so instances can only be compared by value.
 */
using System;
using System.Collections.Generic;

namespace ElvoNex.Implementationen.Exporte.Abbildungen
{
    /// <summary>
    /// Abbildung für den SEAK-Export
    /// </summary>
    public class SeakExport : GlobaleDefinitionen.AbbildungBasis, GlobaleDefinitionen.IAbbildung, IEquatable<SeakExport>
    {
        /// <summary>
        /// Buchungsdatum
        /// </summary>
        public DateTime BuchungsDatum { get; set; }
        /// <summary>
        /// Mandantennummer
        /// </summary>
        public byte Mandant { get; set; }
        /// <summary>
        /// Q3-Filialnummer
        /// </summary>
        public int FilialNr { get; set; }
        /// <summary>
        /// Warengruppe
        /// </summary>
        public string Warengruppe { get; set; }
        /// <summary>
        /// Belegidentifizierung
        /// </summary>
        public string BelegId { get; set; }
        /// <summary>
        /// Verkäufer-ID
        /// </summary>
        public int VerkaeuferNr { get; set; }
        /// <summary>
        /// Umsatz des Belegs
        /// </summary>
        public decimal Umsatz { get; set; }
        /// <summary>
        /// Summe des Rohertrags des Belegs
        /// </summary>
        public decimal RohErtrag { get; set; }
        /// <summary>
        /// Artikelanzahl des Belegs
        /// </summary>
        public decimal ArtikelAnzahl { get; set; }

        /// <summary>
        /// No ID dictionary is produced. This method and Kennzeichen, Schluessel and Bezeichnung
        /// all throw NotSupportedException when called.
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
        /// Compares Mandant first. Strings use ordinal, case-sensitive comparison, with two nulls
        /// counted as equal. ArtikelAnzahl is a decimal, so 2m and 2.0m match.
        /// </summary>
        public bool Equals(SeakExport other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return Mandant == other.Mandant && BuchungsDatum.Equals(other.BuchungsDatum) && FilialNr == other.FilialNr && string.Equals(Warengruppe, other.Warengruppe) && string.Equals(BelegId, other.BelegId) && VerkaeuferNr == other.VerkaeuferNr && Umsatz == other.Umsatz && RohErtrag == other.RohErtrag && ArtikelAnzahl == other.ArtikelAnzahl;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires an exact type match, so derived instances never equal a SeakExport.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((SeakExport)obj);
        }

        /// <summary>
        /// Seeds with Mandant, then for each later field multiplies by 397 and XORs the field in;
        /// unchecked lets the product wrap on overflow. For Mandant 1 the seed is 1, since a byte
        /// hashes to its own value, and after BuchungsDatum the value is 397 XOR the date's hash.
        /// Int fields such as FilialNr enter as their raw values, and null strings as 0.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = Mandant.GetHashCode();
                hashCode = (hashCode * 397) ^ BuchungsDatum.GetHashCode();
                hashCode = (hashCode * 397) ^ FilialNr;
                hashCode = (hashCode * 397) ^ (Warengruppe != null ? Warengruppe.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (BelegId != null ? BelegId.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ VerkaeuferNr;
                hashCode = (hashCode * 397) ^ Umsatz.GetHashCode();
                hashCode = (hashCode * 397) ^ RohErtrag.GetHashCode();
                hashCode = (hashCode * 397) ^ ArtikelAnzahl.GetHashCode();
                return hashCode;
            }
        }
    }
}

/*
 * Holds one booking row (amounts, accounts, dates, branch, till, tax and currency) and compares
 * rows by value over all fourteen stored properties, Mandant included. Equals(object) checks for
 * null, the same reference and the exact type, then passes to the typed Equals. GetHashCode
 * combines the same fields, so equal rows get equal hashes. None of the identity members inherited
 * from AbbildungBasis can be used: _ErmittleID, Kennzeichen, Schluessel and Bezeichnung each throw
 * NotSupportedException, so rows can be told apart only by their values.
 */
using System;
using System.Collections.Generic;

namespace ElvoNex.Implementationen.Exporte.Abbildungen
{
    /// <summary>
    /// Abbildung der Datenbanktabelle
    /// </summary>
    public class FibuCsvExport : GlobaleDefinitionen.AbbildungBasis, GlobaleDefinitionen.IAbbildung, IEquatable<FibuCsvExport>
    {
        public decimal UmsatzBrutto { get; set; }
        public string Konto { get; set; }
        public string Gegenkonto { get; set; }
        public DateTime Datum1 { get; set; }
        public DateTime Datum2 { get; set; }
        public DateTime Anlage { get; set; }
        public string Kostenstelle { get; set; }
        public int Filiale { get; set; }
        public byte Kasse { get; set; }
        public string Buchungstext { get; set; }
        public string MwstSatz { get; set; }
        /// <summary>
        /// Nullable, so two rows with null Mwst compare equal, while null against 0 does not; a
        /// null value adds 0 to the hash.
        /// </summary>
        public decimal? Mwst { get; set; }
        public string Waehrung { get; set; }

        /// <summary>
        /// Compares every stored property. Strings go through the static string.Equals, so two
        /// nulls match and the comparison is ordinal and case-sensitive. Decimals compare by value,
        /// so 19.0m equals 19.00m.
        /// </summary>
        public bool Equals(FibuCsvExport other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return Anlage.Equals(other.Anlage) && string.Equals(Buchungstext, other.Buchungstext) && Datum1.Equals(other.Datum1) && Datum2.Equals(other.Datum2) && Filiale == other.Filiale && string.Equals(Gegenkonto, other.Gegenkonto) && Kasse == other.Kasse && string.Equals(Konto, other.Konto) && string.Equals(Kostenstelle, other.Kostenstelle) && Mandant == other.Mandant && Mwst == other.Mwst && string.Equals(MwstSatz, other.MwstSatz) && UmsatzBrutto == other.UmsatzBrutto && string.Equals(Waehrung, other.Waehrung);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires an exact type match, so an instance of a derived class is never equal to a
            // FibuCsvExport, even with the same values.
            if (obj.GetType() != GetType()) return false;
            return Equals((FibuCsvExport)obj);
        }

        /// <summary>
        /// Starts from Anlage. For each further field, in the order Equals lists them, it
        /// multiplies by 397 and XORs in that field's hash, using 0 for a null string. The
        /// unchecked block lets the product wrap around instead of throwing on overflow. A field
        /// hashed here but not compared in Equals would give equal rows different hashes.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = Anlage.GetHashCode();
                hashCode = (hashCode * 397) ^ (Buchungstext != null ? Buchungstext.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ Datum1.GetHashCode();
                hashCode = (hashCode * 397) ^ Datum2.GetHashCode();
                hashCode = (hashCode * 397) ^ Filiale;
                hashCode = (hashCode * 397) ^ (Gegenkonto != null ? Gegenkonto.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ Kasse.GetHashCode();
                hashCode = (hashCode * 397) ^ (Konto != null ? Konto.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Kostenstelle != null ? Kostenstelle.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ Mandant.GetHashCode();
                hashCode = (hashCode * 397) ^ Mwst.GetHashCode();
                hashCode = (hashCode * 397) ^ (MwstSatz != null ? MwstSatz.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ UmsatzBrutto.GetHashCode();
                hashCode = (hashCode * 397) ^ (Waehrung != null ? Waehrung.GetHashCode() : 0);
                return hashCode;
            }
        }

        /// <summary>
        /// No ID is built. This method and the three properties below throw NotSupportedException
        /// on any access.
        /// </summary>
        protected override System.Collections.Generic.Dictionary<string, object> _ErmittleID()
        {
            throw new NotSupportedException();
        }

        public override System.IComparable Kennzeichen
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
        /// Declared after the overrides, but compared in Equals and folded into the hash like the
        /// other fields.
        /// </summary>
        public byte Mandant { get; set; }
    }
}

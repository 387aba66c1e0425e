/*
 * Describes one line of a semicolon-separated daily sales file for FileHelpers. Column order
 * follows field declaration order, blank lines are skipped and each value is trimmed on both
 * sides. Records compare by value over all eleven fields, with matching hash codes and operators.
 */
using System;
using FileHelpers;

namespace ElvoNex.Implementationen.Exporte
{
    [DelimitedRecord(";")]
    [IgnoreEmptyLines]
    public class Tagesumsatz : IEquatable<Tagesumsatz>
    {
        [FieldTrim(TrimMode.Both)] public string Datum;
        [FieldTrim(TrimMode.Both)] public string Uhrzeit;
        [FieldTrim(TrimMode.Both)] public string Filiale;
        [FieldTrim(TrimMode.Both)] public string KasNr;
        [FieldTrim(TrimMode.Both)] public string Warengruppe;
        [FieldTrim(TrimMode.Both)] public string HerstellerArtikelNr;
        [FieldTrim(TrimMode.Both)] public string BonNr;
        [FieldTrim(TrimMode.Both)] public string Verkaeufer;
        [FieldTrim(TrimMode.Both)] public string Vki;
        [FieldTrim(TrimMode.Both)] public string Rg;
        [FieldTrim(TrimMode.Both)] public string Menge;

        public bool Equals(Tagesumsatz other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Uses ordinal, case-sensitive string comparison. Two null fields count as equal.
            return string.Equals(Datum, other.Datum) && string.Equals(Uhrzeit, other.Uhrzeit) && string.Equals(Filiale, other.Filiale) && string.Equals(KasNr, other.KasNr) && string.Equals(Warengruppe, other.Warengruppe) && string.Equals(HerstellerArtikelNr, other.HerstellerArtikelNr) && string.Equals(BonNr, other.BonNr) && string.Equals(Verkaeufer, other.Verkaeufer) && string.Equals(Vki, other.Vki) && string.Equals(Rg, other.Rg) && string.Equals(Menge, other.Menge);
        }
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact same runtime type, so an instance of a derived class is never
            // equal to a base instance.
            if (obj.GetType() != GetType()) return false;
            return Equals((Tagesumsatz) obj);
        }

        public override int GetHashCode()
        {
            // Unchecked lets the multiply-by-397 chain wrap on overflow instead of throwing. A
            // null field contributes 0.
            unchecked
            {
                // The fields are public and mutable; changing one after the record was put into a
                // hash set or used as a dictionary key changes its hash and it can no longer be
                // found.
                var hashCode = (Datum != null ? Datum.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (Uhrzeit != null ? Uhrzeit.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (Filiale != null ? Filiale.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (KasNr != null ? KasNr.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (Warengruppe != null ? Warengruppe.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (HerstellerArtikelNr != null ? HerstellerArtikelNr.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (BonNr != null ? BonNr.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (Verkaeufer != null ? Verkaeufer.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (Vki != null ? Vki.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (Rg != null ? Rg.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (Menge != null ? Menge.GetHashCode() : 0);
                return hashCode;
            }
        }

        public static bool operator ==(Tagesumsatz left, Tagesumsatz right)
        {
            // The static object.Equals handles nulls: two nulls are equal, and one null against a
            // record is not.
            return Equals(left, right);
        }

        public static bool operator !=(Tagesumsatz left, Tagesumsatz right)
        {
            return !Equals(left, right);
        }
    }
}

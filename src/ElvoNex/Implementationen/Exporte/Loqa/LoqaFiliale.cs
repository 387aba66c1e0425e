/*
 * Holds one store's master data for the export and defines value equality over it. Equals compares
 * the ids and the active flag exactly and compares the text fields case-insensitively, treating
 * null as empty. GetHashCode combines the same fields, and the == and != operators route through
 * Equals. storeLocationType takes no part in the comparison or the hash, so two instances that
 * differ only in location type are equal.
 */
using System;

namespace ElvoNex.Implementationen.Exporte.Loqa
{
    public class LoqaFiliale
    {
        /// <summary>
        /// eindeutige Filial-Id
        /// </summary>
        public int storeId { get; set; }

        /// <summary>
        /// Filiale aktiv= 1, inaktiv = 0
        /// </summary>
        public int active { get; set; }

        /// <summary>
        /// Filial-Nummer
        /// </summary>
        public int storeNumber { get; set; }

        /// <summary>
        /// Filiale-GLN (optional zur Erstlieferung erwünscht)
        /// </summary>
        public string storeGln { get; set; }

        /// <summary>
        /// Filialname
        /// </summary>
        public string storeName { get; set; }

        /// <summary>
        /// Filial Kurzbezeichnung
        /// </summary>
        public string storeShortText { get; set; }

        /// <summary>
        /// 2 stelliger ISO-Ländercode
        /// </summary>
        public string storeCountry { get; set; }

        /// <summary>
        /// 3 stelliger ISO-Währungscode
        /// </summary>
        public string storeCurrency { get; set; }

        /// <summary>
        /// Ort
        /// </summary>
        public string storeCity { get; set; }

        /// <summary>
        /// Postleitzahl
        /// </summary>
        public string storePostalCode { get; set; }

        /// <summary>
        /// Straße
        /// </summary>
        public string storeStreet { get; set; }

        /// <summary>
        /// Hausnummer
        /// </summary>
        public string storeHouseNo { get; set; }

        /// <summary>
        /// Filiale-Telefon
        /// </summary>
        public string storePhone { get; set; }

        /// <summary>
        /// Filiale-Email
        /// </summary>
        public string storeEMail { get; set; }

        /// <summary>
        /// Freitext-Notiz 
        /// </summary>
        public string storeNotation { get; set; }

        /// <summary>
        /// Zentrallager = 2, Filiale = 1
        /// </summary>
        public int storeLocationType { get; set; }


        /// <summary>
        /// other must not be null; Equals(object) filters null before calling this. storeGln is
        /// compared only when this instance's GLN is non-blank, so a blank GLN here matches any GLN
        /// in other, and a.Equals(b) and b.Equals(a) can differ.
        /// </summary>
        protected bool Equals(LoqaFiliale other)
        {
            var isEqual = storeId == other.storeId &&
                          active == other.active &&
                          storeNumber == other.storeNumber &&
                          string.Equals(storeName ?? string.Empty, other.storeName ?? string.Empty, StringComparison.OrdinalIgnoreCase) &&
                          string.Equals(storeShortText ?? string.Empty, other.storeShortText ?? string.Empty, StringComparison.OrdinalIgnoreCase) &&
                          string.Equals(storeCountry ?? string.Empty, other.storeCountry ?? string.Empty, StringComparison.OrdinalIgnoreCase) &&
                          string.Equals(storeCurrency ?? string.Empty, other.storeCurrency ?? string.Empty, StringComparison.OrdinalIgnoreCase) &&
                          string.Equals(storeCity ?? string.Empty, other.storeCity ?? string.Empty, StringComparison.OrdinalIgnoreCase) &&
                          string.Equals(storePostalCode ?? string.Empty, other.storePostalCode ?? string.Empty, StringComparison.OrdinalIgnoreCase) &&
                          string.Equals(storeStreet ?? string.Empty, other.storeStreet ?? string.Empty, StringComparison.OrdinalIgnoreCase) &&
                          string.Equals(storeHouseNo ?? string.Empty, other.storeHouseNo ?? string.Empty, StringComparison.OrdinalIgnoreCase) &&
                          string.Equals(storePhone ?? string.Empty, other.storePhone ?? string.Empty, StringComparison.OrdinalIgnoreCase) &&
                          string.Equals(storeEMail ?? string.Empty, other.storeEMail ?? string.Empty, StringComparison.OrdinalIgnoreCase) &&
                          string.Equals(storeNotation ?? string.Empty, other.storeNotation ?? string.Empty, StringComparison.OrdinalIgnoreCase);

            if (!string.IsNullOrWhiteSpace(storeGln))
            {
                isEqual = isEqual && string.Equals(storeGln, other.storeGln, StringComparison.OrdinalIgnoreCase);
            }

            return isEqual;
        }

        public override bool Equals(object obj)
        {
            // Null never equals an instance, the same reference always does, and an object of a
            // different runtime type, including a subclass, never does.
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;
            return Equals((LoqaFiliale) obj);
        }

        /// <summary>
        /// Each step multiplies by 397 and XORs in the next field's hash inside unchecked, so
        /// overflow wraps instead of throwing; null strings, and for storeGln also blank ones,
        /// contribute 0.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = storeId;
                hashCode = (hashCode * 397) ^ (active);
                hashCode = (hashCode * 397) ^ (storeNumber.GetHashCode()); 
                hashCode = (hashCode * 397) ^ (!string.IsNullOrWhiteSpace(storeGln) ? storeGln.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (storeName != null ? storeName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (storeShortText != null ? storeShortText.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (storeCountry != null ? storeCountry.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (storeCurrency != null ? storeCurrency.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (storeCity != null ? storeCity.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (storePostalCode != null ? storePostalCode.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (storeStreet != null ? storeStreet.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (storeHouseNo != null ? storeHouseNo.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (storePhone != null ? storePhone.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (storeEMail != null ? storeEMail.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (storeNotation != null ? storeNotation.GetHashCode() : 0);
                return hashCode;
            }
        }

        /// <summary>
        /// The static object.Equals returns true for two nulls, false when only one side is null,
        /// and otherwise calls the overridden Equals, so == never throws on null.
        /// </summary>
        public static bool operator ==(LoqaFiliale left, LoqaFiliale right)
        {
            return Equals(left, right);
        }

        /// <summary>
        /// Negation of == with the same null handling.
        /// </summary>
        public static bool operator !=(LoqaFiliale left, LoqaFiliale right)
        {
            return !Equals(left, right);
        }
    }
}

/*
 * Holds one staff member's id, store, first and last name, initials and active flag, and compares
 * records by value. Names are compared ignoring case, with null taken as empty. Initials count
 * only when the instance doing the comparing has some. The == and != operators go through the
 * static object.Equals, which handles nulls before the override is reached.
 */
using System;

namespace ElvoNex.Implementationen.Exporte.Loqa
{
    /// <summary>
    /// Struktur für die Kommunikation mit dem LOQA-Webservice wegen Personalstammdaten
    /// </summary>
    public class LoqaPersonal
    {
        public int assistantId { get; set; }
        public int storeNumber { get; set; }
        public string firstName { get; set; }
        public string lastName { get; set; }
        public string initials { get; set; }
        public int active { get; set; }

        /// <summary>
        /// Equals(object) calls this only after ruling out null and other types, so other is never
        /// null here.
        /// </summary>
        protected bool Equals(LoqaPersonal other)
        {
            bool result = assistantId == other.assistantId && storeNumber == other.storeNumber && String.Equals(firstName ?? string.Empty, other.firstName ?? string.Empty, StringComparison.OrdinalIgnoreCase) && String.Equals(lastName ?? string.Empty, other.lastName ?? string.Empty, StringComparison.OrdinalIgnoreCase) && active == other.active;

            // Example: "ab" against "AB" matches; "ab" against null is compared with an empty
            // string and fails; blank initials on this instance skip the check, whatever the other
            // instance holds.
            if (!String.IsNullOrWhiteSpace(initials))
                result &= String.Equals(initials, other.initials ?? string.Empty, StringComparison.OrdinalIgnoreCase);

            return result;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((LoqaPersonal)obj);
        }

        /// <summary>
        /// Names go into the hash ignoring case, with null as empty, as Equals compares them;
        /// initials are left out, since Equals may skip them.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = assistantId;
                hashCode = (hashCode * 397) ^ storeNumber;
                hashCode = (hashCode * 397) ^ StringComparer.OrdinalIgnoreCase.GetHashCode(firstName ?? string.Empty);
                hashCode = (hashCode * 397) ^ StringComparer.OrdinalIgnoreCase.GetHashCode(lastName ?? string.Empty);
                hashCode = (hashCode * 397) ^ active;
                return hashCode;
            }
        }

        public static bool operator ==(LoqaPersonal left, LoqaPersonal right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(LoqaPersonal left, LoqaPersonal right)
        {
            return !Equals(left, right);
        }
    }
}

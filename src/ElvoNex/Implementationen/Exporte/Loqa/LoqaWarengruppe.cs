/*
 * Holds a goods group number, its layer and its text, compared by all three values with a matching
 * hash.
 */
using System;

namespace ElvoNex.Implementationen.Exporte.Loqa
{
    /// <summary>
    /// Abbildung einer Warengruppe zur Übertragung zu LOQA
    /// </summary>
    public class LoqaWarengruppe
    {
        public int productGroup { get; set; }
        public int productGroupLayer { get; set; }
        public string productGroupDefinition { get; set; }

        /// <summary>
        /// Equals(object) reaches this only after ruling out null and other types. The text
        /// comparison is ordinal and case-sensitive.
        /// </summary>
        protected bool Equals(LoqaWarengruppe other)
        {
            return productGroup == other.productGroup && productGroupLayer == other.productGroupLayer && String.Equals(productGroupDefinition, other.productGroupDefinition);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((LoqaWarengruppe)obj);
        }

        /// <summary>
        /// Example: productGroup 2, layer 1 and null text give 2 * 397 = 794 and 794 XOR 1 = 795,
        /// then 795 * 397 = 315615 and 315615 XOR 0 = 315615.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = productGroup;
                hashCode = (hashCode * 397) ^ productGroupLayer;
                hashCode = (hashCode * 397) ^ (productGroupDefinition != null ? productGroupDefinition.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}

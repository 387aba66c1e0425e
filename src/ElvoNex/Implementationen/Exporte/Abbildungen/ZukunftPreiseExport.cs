/*
 * Carries one export row of nine properties, with the price and date columns held as strings, and
 * gives it value equality over all nine. GetHashCode combines the same nine properties with the
 * multiply-by-397-and-XOR scheme. The identity members inherited from AbbildungBasis return empty
 * values for every instance.
 */
using System;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte.Abbildungen
{
    public class ZukunftPreiseExport : AbbildungBasis, IAbbildung, IEquatable<ZukunftPreiseExport>
    {
        public byte Mandant { get; set; }
        
        public string EanIpos { get; set; }

        public int FilialNr { get; set; }

        public string VkSoll { get; set; }
        
        public string VkRedu { get; set; }
        
        public string Uvp { get; set; }
        
        public string AbDatum { get; set; }
        
        public string BisDatum { get; set; }
        
        public string Identnummer { get; set; }

        public bool Equals(ZukunftPreiseExport other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Price and date columns compare as text with ordinal string equality, so "1.5" and
            // "1.50" count as different values here.
            return Mandant == other.Mandant && string.Equals(EanIpos, other.EanIpos) 
                                            && FilialNr == other.FilialNr && string.Equals(VkSoll, other.VkSoll) 
                                            && string.Equals(VkRedu, other.VkRedu) && string.Equals(Uvp, other.Uvp) 
                                            && string.Equals(AbDatum, other.AbDatum) 
                                            && string.Equals(BisDatum, other.BisDatum) 
                                            && string.Equals(Identnummer, other.Identnummer);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // An exact type match is required, so a subclass instance never compares equal.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            return Equals((ZukunftPreiseExport) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Mandant's byte hash seeds the combination, and null strings add 0, just as two
                // nulls count as equal in Equals.
                var hashCode = Mandant.GetHashCode();
                hashCode = (hashCode * 397) ^ (EanIpos != null ? EanIpos.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ FilialNr;
                hashCode = (hashCode * 397) ^ (VkSoll != null ? VkSoll.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (VkRedu != null ? VkRedu.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Uvp != null ? Uvp.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (AbDatum != null ? AbDatum.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (BisDatum != null ? BisDatum.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Identnummer != null ? Identnummer.GetHashCode() : 0);
                return hashCode;
            }
        }

        /// <summary>
        /// Returns a new empty dictionary on each call, so no ID key is derived from any property.
        /// </summary>
        protected override System.Collections.Generic.Dictionary<string, object> _ErmittleID()
        {
            return new System.Collections.Generic.Dictionary<string, object>();
        }

        /// <summary>
        /// All three identity members return String.Empty for every instance, so they cannot tell
        /// rows apart.
        /// </summary>
        public override IComparable Kennzeichen => String.Empty;
        public override object Schluessel => String.Empty;
        public override string Bezeichnung => String.Empty;
    }
}

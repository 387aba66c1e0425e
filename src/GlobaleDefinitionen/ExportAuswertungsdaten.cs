/*
 * Holds one sales booking row for export: branch, manufacturer, article data, booking and receipt
 * numbers, date, quantity, purchase and sale prices, and tenant. Every data property is a
 * DataContract member, so all of them travel when the object is serialized. Equality is by value
 * over all seventeen data properties, and GetHashCode combines the same ones, so rows with equal
 * content act as one key in hash sets and dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GlobaleDefinitionen
{
    [DataContract]
    public class ExportAuswertungsdaten : AbbildungBasis, IReportparameterdaten, IEquatable<ExportAuswertungsdaten>
    {
        [DataMember]
        public string GlnFiliale { get; set; }
        [DataMember]
        public string GlnFiliale2 { get; set; }
        [DataMember]
        public string GlnHersteller { get; set; }
        [DataMember]
        public string Ean { get; set; }
        [DataMember]
        public int BkorNummer { get; set; }
        [DataMember]
        public string BonNummer { get; set; }
        [DataMember]
        public DateTime BuchungsDatum { get; set; }
        [DataMember]
        public int Menge { get; set; }
        [DataMember]
        public decimal EkNetto { get; set; }
        [DataMember]
        public decimal VkSollNetto { get; set; }
        [DataMember]
        public decimal VkSollBrutto { get; set; }
        [DataMember]
        public decimal VkIstNetto { get; set; }
        [DataMember]
        public decimal VkIstBrutto { get; set; }
        [DataMember]
        public string Farbe { get; set; }
        [DataMember]
        public string Groesse { get; set; }
        [DataMember]
        public string HerstellerArtikelNr { get; set; }

        /// <summary>
        /// Lists only branch, manufacturer, EAN and booking number, so two rows that differ in date
        /// or prices can print the same text.
        /// </summary>
        public override string ToString()
        {
            return $"GlnFiliale = {GlnFiliale}, GlnHersteller = {GlnHersteller}, EAN = {Ean}, BkorNummer = {BkorNummer}";
        }

        protected override Dictionary<string, object> _ErmittleID()
        {
            throw new System.NotImplementedException();
        }

        public override IComparable Kennzeichen => null;
        public override object Schluessel => string.Empty;
        public override string Bezeichnung => string.Empty;
        [DataMember]
        public byte Mandant { get; set; }

        #region IEquatable
        /// <summary>
        /// Strings are compared ordinally, with null equal to null; BuchungsDatum is compared
        /// including its time of day, so the same booking at 10:00 and 10:01 differs; decimals
        /// compare by value, so 1.0 equals 1.00.
        /// </summary>
        public bool Equals(ExportAuswertungsdaten other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return 
                string.Equals(GlnFiliale, other.GlnFiliale) 
                && string.Equals(GlnFiliale2, other.GlnFiliale2) 
                && string.Equals(GlnHersteller, other.GlnHersteller)
                && string.Equals(Ean, other.Ean) 
                && BkorNummer == other.BkorNummer
                && string.Equals(BonNummer, other.BonNummer)
                && BuchungsDatum.Equals(other.BuchungsDatum) 
                && Menge == other.Menge 
                && EkNetto == other.EkNetto
                && VkSollNetto == other.VkSollNetto 
                && VkSollBrutto == other.VkSollBrutto 
                && VkIstNetto == other.VkIstNetto
                && VkIstBrutto == other.VkIstBrutto 
                && string.Equals(Farbe, other.Farbe) 
                && string.Equals(Groesse, other.Groesse)
                && string.Equals(HerstellerArtikelNr, other.HerstellerArtikelNr) 
                && Mandant == other.Mandant;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact same runtime type, so a derived instance never equals a base one
            // even when all fields match.
            if (obj.GetType() != GetType()) return false;
            return Equals((ExportAuswertungsdaten) obj);
        }

        /// <summary>
        /// All properties are settable, so changing any field after the object is stored in a hash
        /// set or used as a dictionary key changes its hash, and the entry can no longer be found.
        /// </summary>
        public override int GetHashCode()
        {
            // unchecked lets the multiplications wrap on overflow instead of throwing.
            unchecked
            {
                // Each step folds in one field, in the same order as Equals, as hash * 397 XOR
                // fieldHash, with null strings counting as 0; if GlnFiliale hashes to 2 and
                // GlnFiliale2 is null, the second step gives 2 * 397 ^ 0 = 794.
                var hashCode = GlnFiliale != null ? GlnFiliale.GetHashCode() : 0;
                hashCode = (hashCode * 397) ^ (GlnFiliale2 != null ? GlnFiliale2.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (GlnHersteller != null ? GlnHersteller.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Ean != null ? Ean.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ BkorNummer;
                hashCode = (hashCode * 397) ^ (BonNummer != null ? BonNummer.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ BuchungsDatum.GetHashCode();
                hashCode = (hashCode * 397) ^ Menge;
                hashCode = (hashCode * 397) ^ EkNetto.GetHashCode();
                hashCode = (hashCode * 397) ^ VkSollNetto.GetHashCode();
                hashCode = (hashCode * 397) ^ VkSollBrutto.GetHashCode();
                hashCode = (hashCode * 397) ^ VkIstNetto.GetHashCode();
                hashCode = (hashCode * 397) ^ VkIstBrutto.GetHashCode();
                hashCode = (hashCode * 397) ^ (Farbe != null ? Farbe.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Groesse != null ? Groesse.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (HerstellerArtikelNr != null ? HerstellerArtikelNr.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ Mandant.GetHashCode();
                return hashCode;
            }
        }
        #endregion
    }
}

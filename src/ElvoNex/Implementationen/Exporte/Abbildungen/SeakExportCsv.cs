/*
 * Holds receipt-level sales figures as a plain record without AbbildungBasis, Mandant or any ID
 * members. The two grouping columns appear as Krit1 (int) and Krit2 (string). Equals(object)
 * passes to the typed Equals after null, reference and exact-type checks, and GetHashCode mixes
 * the same eight properties in the same order.
 */
using System;

namespace ElvoNex.Implementationen.Exporte.Abbildungen
{
    /// <summary>
    /// Hilfsversion zur Beschleunigung der CSV-Lesung und -Schreibung
    /// </summary>
    public class SeakExportCsv : IEquatable<SeakExportCsv>
    {
        /// <summary>
        /// Buchungsdatum
        /// </summary>
        public DateTime BuchungsDatum { get; set; }
        /// <summary>
        /// Filialnummer (Q3-Nucleus)
        /// </summary>
        public int Krit1 { get; set; }
        /// <summary>
        /// Sachkonto fuer die Warengruppe
        /// </summary>
        public string Krit2 { get; set; }
        /// <summary>
        /// Belegidentifizierung in Q3-Nucleus
        /// </summary>
        public string BelegId { get; set; }
        /// <summary>
        /// Verkäufer-ID
        /// </summary>
        public int VerkaeuferNr { get; set; }
        /// <summary>
        /// Bruttoumsatz des Belegs
        /// </summary>
        public decimal Umsatz { get; set; }
        /// <summary>
        /// Summe Rohertrag (Netto) des Belegs
        /// </summary>
        public decimal RohErtrag { get; set; }
        /// <summary>
        /// Artikelanzahl des Belegs
        /// </summary>
        public decimal ArtikelAnzahl { get; set; }

        /// <summary>
        /// Compares all eight fields. Krit2 and BelegId match when both are null, and the decimal
        /// fields compare by numeric value regardless of trailing zeros.
        /// </summary>
        public bool Equals(SeakExportCsv other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return BuchungsDatum.Equals(other.BuchungsDatum) && Krit1 == other.Krit1 && string.Equals(Krit2, other.Krit2) && string.Equals(BelegId, other.BelegId) && VerkaeuferNr == other.VerkaeuferNr && Umsatz == other.Umsatz && RohErtrag == other.RohErtrag && ArtikelAnzahl == other.ArtikelAnzahl;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;
            return Equals((SeakExportCsv)obj);
        }

        /// <summary>
        /// Seeded from the date's hash; each later field is folded in by multiplying by 397 and
        /// XORing. Krit1 and VerkaeuferNr enter as raw ints and null strings as 0, and unchecked
        /// lets the product wrap.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = BuchungsDatum.GetHashCode();
                hashCode = (hashCode * 397) ^ Krit1;
                hashCode = (hashCode * 397) ^ (Krit2 != null ? Krit2.GetHashCode() : 0);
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

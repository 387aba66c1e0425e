/*
 * Holds one booking row for a CSV export and gives it value equality: two instances are equal when
 * all 33 properties match, and GetHashCode folds the same 33 properties into one int, so equal
 * rows hash alike. Strings compare ordinally, with null equal only to null. Nullable values treat
 * two nulls as equal and a null as different from any value. Equals(object) defers to the typed
 * Equals after a null check, an identity check and an exact-type check. Every property is
 * settable, so changing any of them changes both equality and the hash code.
 */
using System;

namespace ElvoNex.Implementationen.Exporte.Abbildungen
{
    public class SimbaExportCsv : IEquatable<SimbaExportCsv>
    {
        public string SatzKennung { get; set; }
        public decimal Buchungsbetrag { get; set; }
        public byte? SonderfunktionsKennzeichen { get; set; }
        public byte? UmsatzsteuerErfassungskennziffer { get; set; }
        public int Gegenkonto { get; set; }
        public string BelegNummer { get; set; }
        public int? ZahlungsKonditionen { get; set; }
        public DateTime BelegDatum { get; set; }
        public DateTime? ValutaDatum { get; set; }
        public int Konto { get; set; }
        public int Kostenstelle { get; set; }
        public int? Kostentraeger { get; set; }
        public decimal? Skontobetrag { get; set; }
        public string Buchungstext { get; set; }
        public string Waehrung { get; set; }
        public string FremdWaehrung { get; set; }
        public decimal? FremdWaehrungBetrag { get; set; }
        public string UmsatzsteuerId { get; set; }
        public decimal? EgUmsatzsteuerProzentsatz { get; set; }
        public byte? Mahnstufe { get; set; }
        public string MengenKennzeichen { get; set; }
        public decimal? Menge { get; set; }
        public byte? UStFallunterscheidung { get; set; }
        public string UStEuLand { get; set; }
        public string DateinameVerknuepfterBeleg { get; set; }
        public string SatzkennungZwg { get; set; }
        public byte? ZuwendungsArt { get; set; }
        public int? Spendennummer { get; set; }
        public int? Projektnummer { get; set; }
        public byte? ZuwendungsBestaetigung { get; set; }
        public string BezeichnungSachspende { get; set; }
        public byte? HerkunftsKennzeichenSachspende { get; set; }
        public byte? HerkunftsNachweisSachspende { get; set; }

        /// <summary>
        /// Short-circuits in order. A null argument is never equal and the same reference always
        /// is; otherwise the &amp;&amp; chain stops at the first differing property.
        /// </summary>
        public bool Equals(SimbaExportCsv other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Decimals compare by value, so 1.0m and 1.00m count as equal. The lifted == on
            // nullables gives true for two nulls and false for null against a value, so a null
            // Skontobetrag does not equal 0m.
            return string.Equals(SatzKennung, other.SatzKennung) 
                   && Buchungsbetrag == other.Buchungsbetrag 
                   && SonderfunktionsKennzeichen == other.SonderfunktionsKennzeichen 
                   && UmsatzsteuerErfassungskennziffer == other.UmsatzsteuerErfassungskennziffer 
                   && Gegenkonto == other.Gegenkonto 
                   && string.Equals(BelegNummer, other.BelegNummer) 
                   && ZahlungsKonditionen == other.ZahlungsKonditionen 
                   && BelegDatum.Equals(other.BelegDatum) 
                   && ValutaDatum.Equals(other.ValutaDatum) 
                   && Konto == other.Konto 
                   && Kostenstelle == other.Kostenstelle 
                   && Kostentraeger == other.Kostentraeger 
                   && Skontobetrag == other.Skontobetrag 
                   && string.Equals(Buchungstext, other.Buchungstext) 
                   && string.Equals(Waehrung, other.Waehrung) 
                   && string.Equals(FremdWaehrung, other.FremdWaehrung) 
                   && FremdWaehrungBetrag == other.FremdWaehrungBetrag 
                   && string.Equals(UmsatzsteuerId, other.UmsatzsteuerId) 
                   && EgUmsatzsteuerProzentsatz == other.EgUmsatzsteuerProzentsatz 
                   && Mahnstufe == other.Mahnstufe 
                   && string.Equals(MengenKennzeichen, other.MengenKennzeichen) 
                   && Menge == other.Menge 
                   && UStFallunterscheidung == other.UStFallunterscheidung 
                   && string.Equals(UStEuLand, other.UStEuLand) 
                   && string.Equals(DateinameVerknuepfterBeleg, other.DateinameVerknuepfterBeleg) 
                   && string.Equals(SatzkennungZwg, other.SatzkennungZwg) 
                   && ZuwendungsArt == other.ZuwendungsArt 
                   && Spendennummer == other.Spendennummer 
                   && Projektnummer == other.Projektnummer 
                   && ZuwendungsBestaetigung == other.ZuwendungsBestaetigung 
                   && string.Equals(BezeichnungSachspende, other.BezeichnungSachspende) 
                   && HerkunftsKennzeichenSachspende == other.HerkunftsKennzeichenSachspende 
                   && HerkunftsNachweisSachspende == other.HerkunftsNachweisSachspende;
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

            // Requires the exact runtime type, so an instance of a derived class never equals a
            // SimbaExportCsv even when every property matches, which keeps the comparison
            // symmetric.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            // The cast cannot fail because the type check above has already passed.
            return Equals((SimbaExportCsv) obj);
        }

        public override int GetHashCode()
        {
            // unchecked lets the repeated multiplication by 397 wrap around on overflow instead of
            // throwing, even if overflow checking is enabled for the project.
            unchecked
            {
                // A null string contributes 0, which matches Equals treating two nulls as equal.
                var hashCode = (SatzKennung != null ? SatzKennung.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ Buchungsbetrag.GetHashCode();
                // Nullable GetHashCode yields 0 when there is no value, so a null byte? and the
                // value 0 make the same contribution.
                hashCode = (hashCode * 397) ^ SonderfunktionsKennzeichen.GetHashCode();
                hashCode = (hashCode * 397) ^ UmsatzsteuerErfassungskennziffer.GetHashCode();
                // Each step multiplies the running value by 397 and XORs in the next hash. For
                // example, a running value of 2 and a Gegenkonto of 5 give 2 * 397 = 794, then 794
                // ^ 5 = 799. Step order matters, so reordering lines changes every hash.
                hashCode = (hashCode * 397) ^ Gegenkonto;
                hashCode = (hashCode * 397) ^ (BelegNummer != null ? BelegNummer.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ ZahlungsKonditionen.GetHashCode();
                hashCode = (hashCode * 397) ^ BelegDatum.GetHashCode();
                hashCode = (hashCode * 397) ^ ValutaDatum.GetHashCode();
                hashCode = (hashCode * 397) ^ Konto;
                hashCode = (hashCode * 397) ^ Kostenstelle;
                hashCode = (hashCode * 397) ^ Kostentraeger.GetHashCode();
                hashCode = (hashCode * 397) ^ Skontobetrag.GetHashCode();
                hashCode = (hashCode * 397) ^ (Buchungstext != null ? Buchungstext.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Waehrung != null ? Waehrung.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (FremdWaehrung != null ? FremdWaehrung.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ FremdWaehrungBetrag.GetHashCode();
                hashCode = (hashCode * 397) ^ (UmsatzsteuerId != null ? UmsatzsteuerId.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ EgUmsatzsteuerProzentsatz.GetHashCode();
                hashCode = (hashCode * 397) ^ Mahnstufe.GetHashCode();
                hashCode = (hashCode * 397) ^ (MengenKennzeichen != null ? MengenKennzeichen.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ Menge.GetHashCode();
                hashCode = (hashCode * 397) ^ UStFallunterscheidung.GetHashCode();
                hashCode = (hashCode * 397) ^ (UStEuLand != null ? UStEuLand.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (DateinameVerknuepfterBeleg != null ? DateinameVerknuepfterBeleg.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (SatzkennungZwg != null ? SatzkennungZwg.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ ZuwendungsArt.GetHashCode();
                hashCode = (hashCode * 397) ^ Spendennummer.GetHashCode();
                hashCode = (hashCode * 397) ^ Projektnummer.GetHashCode();
                hashCode = (hashCode * 397) ^ ZuwendungsBestaetigung.GetHashCode();
                hashCode = (hashCode * 397) ^ (BezeichnungSachspende != null ? BezeichnungSachspende.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ HerkunftsKennzeichenSachspende.GetHashCode();
                hashCode = (hashCode * 397) ^ HerkunftsNachweisSachspende.GetHashCode();
                return hashCode;
            }
        }
    }
}

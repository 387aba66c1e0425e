/*
 * Maps an accounting account with value equality over all sixteen data properties; Status is not
 * part of it. Buchungstext alone serves as key, display name and record id. Equals and GetHashCode
 * read the same sixteen properties, so hash-based sets and Distinct treat rows with equal values
 * as one.
 */
using System;
using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// An accounting account or cost centre that day reports book on, as staff complete it. Two
    /// accounts with the same values are equal, so merged lists hold each once.
    /// </summary>
    public class FibuKonto : AbbildungBasis, IEquatable<FibuKonto>
    {
        public byte Mandant { get; set; }
        public decimal? FilialeNr { get; set; }
        public string Filiale { get; set; }
        public byte? KasseNr { get; set; }
        public string Kasse { get; set; }
        public string Art { get; set; }
        public int? MwstTyp { get; set; }
        public string MwstLand { get; set; }
        public decimal? MwstProzent { get; set; }
        public string Buchungstext { get; set; }
        public int? JoinSchluessel { get; set; }
        public string Konto { get; set; }
        public string Kostenstelle { get; set; }
        public bool IstKostenstelle { get; set; }
        public int? KeyFili { get; set; }
        public int? PosArt { get; set; }

        /// <summary>
        /// Kennzeichen, Schluessel and Bezeichnung all return Buchungstext, so two unequal accounts
        /// with the same text share a key.
        /// </summary>
        public override IComparable Kennzeichen
        {
            get { return Buchungstext; }
        }

        public override object Schluessel
        {
            get { return Buchungstext; }
        }

        public override string Bezeichnung
        {
            get { return Buchungstext; }
        }

        /// <summary>
        /// Two nullable fields compare equal when both are null. Strings compare ordinally and
        /// case-sensitively, so "Kasse" and "kasse" differ.
        /// </summary>
        public bool Equals(FibuKonto other)
        {
            return other != null && Mandant == other.Mandant && FilialeNr == other.FilialeNr && Filiale == other.Filiale &&
                   KasseNr == other.KasseNr && Kasse == other.Kasse && Art == other.Art && MwstTyp == other.MwstTyp &&
                   MwstLand == other.MwstLand && MwstProzent == other.MwstProzent && Buchungstext == other.Buchungstext &&
                   JoinSchluessel == other.JoinSchluessel && Konto == other.Konto && Kostenstelle == other.Kostenstelle &&
                   IstKostenstelle == other.IstKostenstelle && KeyFili == other.KeyFili && PosArt == other.PosArt;
        }

        public override bool Equals(object obj)
        {
            // The as-cast turns null or any other type into null, which the typed Equals answers
            // with false.
            return Equals(obj as FibuKonto);
        }

        public override int GetHashCode()
        {
            // HashCode.Combine takes at most eight values, so the sixteen properties are hashed in
            // two groups of eight and then combined. The hash reads settable properties, so a row
            // must not change while it sits in a hash-based set.
            return HashCode.Combine(HashCode.Combine(Mandant, FilialeNr, Filiale, KasseNr, Kasse, Art, MwstTyp, MwstLand),
                HashCode.Combine(MwstProzent, Buchungstext, JoinSchluessel, Konto, Kostenstelle, IstKostenstelle, KeyFili, PosArt));
        }

        /// <summary>
        /// The record id holds Buchungstext only, while equality uses all sixteen properties, so
        /// two unequal accounts can share an id.
        /// </summary>
        protected override Dictionary<string, object> _ErmittleID()
        {
            return ErzeugeID("Buchungstext", Buchungstext);
        }
    }
}

/*
 * Maps one row onto AbbildungBasis: a Mandant, a running number, a key_fili value, a Kasse byte,
 * an export DateTime and a file name. Its base identity is the triple exps_lfdnr, exps_key_fili
 * and exps_kasse, while Equals and GetHashCode cover all six backing fields, Mandant included.
 * Setters go through the base CheckPropertyChanged, and validation uses a shared ExpsPruefung.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace GlobaleDefinitionen
{
    public class Exps : AbbildungBasis, IAbbildung, IDataErrorInfo
    {
        #region Private Felder
        private static readonly IPruefung _Pruefung = new ExpsPruefung();

        private byte _exps_mandant;
        private int _exps_lfdnr;
        private int _exps_key_fili;
        private byte _exps_kasse;
        private DateTime _exps_exportdatum;
        private string _exps_dateiname;
        #endregion

        /// <summary>
        /// Expects a non-null argument, because the public Equals(object) checks for null and for
        /// the exact type before calling it.
        /// </summary>
        protected bool Equals(Exps other)
        {
            return _exps_mandant == other._exps_mandant && _exps_lfdnr == other._exps_lfdnr && _exps_key_fili == other._exps_key_fili && _exps_kasse == other._exps_kasse && _exps_exportdatum.Equals(other._exps_exportdatum) && string.Equals(_exps_dateiname, other._exps_dateiname);
        }

        /// <summary>
        /// Because the runtime types must match exactly, a subclass object never equals a plain
        /// Exps.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;
            return Equals((Exps)obj);
        }

        /// <summary>
        /// Hashes the same six fields that Equals compares. The int fields are mixed in directly,
        /// the byte, DateTime and string through GetHashCode, and a null file name counts as 0.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                // Example: mandant 1 starts the hash at 1, then lfdnr 3 gives 1*397 ^ 3 = 398,
                // because 397 is binary 110001101 and XOR with 3 flips its two lowest bits.
                var hashCode = _exps_mandant.GetHashCode();
                hashCode = (hashCode * 397) ^ _exps_lfdnr;
                hashCode = (hashCode * 397) ^ _exps_key_fili;
                hashCode = (hashCode * 397) ^ _exps_kasse.GetHashCode();
                hashCode = (hashCode * 397) ^ _exps_exportdatum.GetHashCode();
                hashCode = (hashCode * 397) ^ (_exps_dateiname != null ? _exps_dateiname.GetHashCode() : 0);
                return hashCode;
            }
        }

        #region Protected Methoden
        [IgnoreDataMember]
        public override IComparable Kennzeichen
        {
            get { return string.Empty; }
        }

        [IgnoreDataMember]
        public override object Schluessel
        {
            get { return string.Empty; }
        }

        [IgnoreDataMember]
        public override string Bezeichnung
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// The identity combines the running number, key_fili and Kasse. Mandant, the export date
        /// and the file name are not part of it, so rows that differ only there share an identity
        /// key.
        /// </summary>
        protected override Dictionary<string, object> _ErmittleID()
        {
            return ErzeugeID(
                "exps_lfdnr", exps_lfdnr,
                "exps_key_fili", exps_key_fili,
                "exps_kasse", exps_kasse);
        }
        #endregion

        #region ISystemAbbildung Member
        /// <summary>
        /// An alias that forwards to exps_mandant, so both names always hold the same value.
        /// </summary>
        public byte Mandant
        {
            get { return exps_mandant; }
            set { exps_mandant = value; }
        }
        #endregion

        #region IExps Members
        public byte exps_mandant
        {
            get { return _exps_mandant; }
            set { CheckPropertyChanged("exps_mandant", ref _exps_mandant, ref value); }
        }

        public int exps_lfdnr
        {
            get { return _exps_lfdnr; }
            set { CheckPropertyChanged("exps_lfdnr", ref _exps_lfdnr, ref value); }
        }

        public int exps_key_fili
        {
            get { return _exps_key_fili; }
            set { CheckPropertyChanged("exps_key_fili", ref _exps_key_fili, ref value); }
        }

        public byte exps_kasse
        {
            get { return _exps_kasse; }
            set { CheckPropertyChanged("exps_kasse", ref _exps_kasse, ref value); }
        }

        public DateTime exps_exportdatum
        {
            get { return _exps_exportdatum; }
            set { CheckPropertyChanged("exps_exportdatum", ref _exps_exportdatum, ref value); }
        }

        public string exps_dateiname
        {
            get { return _exps_dateiname; }
            set { CheckPropertyChanged("exps_dateiname", ref _exps_dateiname, ref value); }
        }
        #endregion

        #region IDataErrorInfo Member
        /// <summary>
        /// An empty column name asks the shared validator for the message about the whole object.
        /// </summary>
        public string Error
        {
            get
            {
                return ErmittleFehlermeldung(string.Empty, _Pruefung, this);
            }
        }

        public string this[string columnName]
        {
            get
            {
                return ErmittleFehlermeldung(columnName, _Pruefung, this);
            }
        }

        #endregion
    }
}

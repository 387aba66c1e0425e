/*
 * Maps one row onto AbbildungBasis for a Mandant, key_fili and Kasse combination, with two string
 * columns marked StringLaenge(50), an editor number and two DateTimes. The base identity is
 * key_fili plus Kasse, while Equals and GetHashCode compare all eight backing fields, so differing
 * edit data alone makes two rows unequal. ToString gives a short log text, Mandant aliases
 * fifk_mandant, and validation delegates to a shared FifkPruefung.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace GlobaleDefinitionen
{
    public class Fifk : AbbildungBasis, IEquatable<Fifk>, IAbbildung, IDataErrorInfo
    {
        #region Private Felder
        /// <summary>
        /// A static validator object reused by every Fifk instance.
        /// </summary>
        private static readonly IPruefung _Pruefung = new FifkPruefung();

        private byte _fifk_mandant;
        private int _fifk_key_fili;
        private byte _fifk_kasse;
        private string _fifk_konto;
        private string _fifk_kostenstelle;
        private short _fifk_editor;
        private DateTime _fifk_editdat;
        private DateTime _fifk_anlagedatum;
        #endregion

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
        /// Lists five of the eight fields, leaving out the editor and both dates. For example,
        /// mandant 1, key_fili 12, kasse 3 and konto null give "Mandant 1, KeyFili 12, Kasse 3,
        /// Konto , Kostenstelle " followed by the kostenstelle value.
        /// </summary>
        public override string ToString()
        {
            return String.Format("Mandant {0}, KeyFili {1}, Kasse {2}, Konto {3}, Kostenstelle {4}",
                       fifk_mandant, fifk_key_fili, fifk_kasse, fifk_konto, fifk_kostenstelle);
        }

        /// <summary>
        /// Compares every backing field. string.Equals is ordinal and treats two nulls as equal,
        /// and fifk_editdat and fifk_anlagedatum must match to the tick.
        /// </summary>
        public bool Equals(Fifk other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return _fifk_mandant == other._fifk_mandant && _fifk_key_fili == other._fifk_key_fili && _fifk_kasse == other._fifk_kasse && string.Equals(_fifk_konto, other._fifk_konto) && string.Equals(_fifk_kostenstelle, other._fifk_kostenstelle) && _fifk_editor == other._fifk_editor && _fifk_editdat.Equals(other._fifk_editdat) && _fifk_anlagedatum.Equals(other._fifk_anlagedatum);
        }

        /// <summary>
        /// The exact runtime type check keeps equality symmetric: a subclass instance never equals
        /// a plain Fifk.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;
            return Equals((Fifk)obj);
        }

        /// <summary>
        /// Mixes in the same eight fields that Equals uses, multiplying by 397 between steps inside
        /// unchecked so that overflow wraps, and null strings add 0. Any setter call can change the
        /// hash, so an instance must not be modified while it is stored in a hash-based collection.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = _fifk_mandant.GetHashCode();
                // fifk_key_fili is already an int and serves as its own hash; for example, mandant
                // 2 then key_fili 0 gives 2*397 ^ 0 = 794.
                hashCode = (hashCode * 397) ^ _fifk_key_fili;
                hashCode = (hashCode * 397) ^ _fifk_kasse.GetHashCode();
                hashCode = (hashCode * 397) ^ (_fifk_konto != null ? _fifk_konto.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (_fifk_kostenstelle != null ? _fifk_kostenstelle.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ _fifk_editor.GetHashCode();
                hashCode = (hashCode * 397) ^ _fifk_editdat.GetHashCode();
                hashCode = (hashCode * 397) ^ _fifk_anlagedatum.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// The identity covers only key_fili and Kasse; Mandant is not part of it.
        /// </summary>
        protected override Dictionary<string, object> _ErmittleID()
        {
            return ErzeugeID(
                "fifk_key_fili", fifk_key_fili,
                "fifk_kasse", fifk_kasse);
        }
        #endregion

        #region ISystemAbbildung Member
        public byte Mandant
        {
            get { return fifk_mandant; }
            set { fifk_mandant = value; }
        }
        #endregion

        #region IFifk Members
        public byte fifk_mandant
        {
            get { return _fifk_mandant; }
            set { CheckPropertyChanged("fifk_mandant", ref _fifk_mandant, ref value); }
        }

        public int fifk_key_fili
        {
            get { return _fifk_key_fili; }
            set { CheckPropertyChanged("fifk_key_fili", ref _fifk_key_fili, ref value); }
        }

        public byte fifk_kasse
        {
            get { return _fifk_kasse; }
            set { CheckPropertyChanged("fifk_kasse", ref _fifk_kasse, ref value); }
        }

        /// <summary>
        /// Both text columns carry StringLaenge(50), and the setter passes the value straight to
        /// CheckPropertyChanged.
        /// </summary>
        [StringLaenge(50)]
        public string fifk_konto
        {
            get { return _fifk_konto; }
            set { CheckPropertyChanged("fifk_konto", ref _fifk_konto, ref value); }
        }

        [StringLaenge(50)]
        public string fifk_kostenstelle
        {
            get { return _fifk_kostenstelle; }
            set { CheckPropertyChanged("fifk_kostenstelle", ref _fifk_kostenstelle, ref value); }
        }

        public short fifk_editor
        {
            get { return _fifk_editor; }
            set { CheckPropertyChanged("fifk_editor", ref _fifk_editor, ref value); }
        }

        public DateTime fifk_editdat
        {
            get { return _fifk_editdat; }
            set { CheckPropertyChanged("fifk_editdat", ref _fifk_editdat, ref value); }
        }

        public DateTime fifk_anlagedatum
        {
            get { return _fifk_anlagedatum; }
            set { CheckPropertyChanged("fifk_anlagedatum", ref _fifk_anlagedatum, ref value); }
        }
        #endregion

        #region IDataErrorInfo Member
        /// <summary>
        /// An empty column name asks for the whole-object message, while the indexer passes the
        /// column being checked.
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

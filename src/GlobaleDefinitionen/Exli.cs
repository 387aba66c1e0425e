/*
 * Maps one row keyed by exli_key_exli onto AbbildungBasis, and each setter passes its column name
 * to the base CheckPropertyChanged. Equals and GetHashCode compare all eleven backing fields, so
 * two instances with the same key but any other differing value are unequal, while the base
 * identity dictionary uses the key alone. Mandant is an alias of exli_mandant, and validation
 * delegates to a shared ExliPruefung through ErmittleFehlermeldung.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace GlobaleDefinitionen
{
    public class Exli : AbbildungBasis, IEquatable<Exli>, IAbbildung, IDataErrorInfo
    {
        #region Private Felder
        private static readonly IPruefung _Pruefung = new ExliPruefung();

        private int _exli_key_exli;
        private byte _exli_mandant;
        private string _exli_empfaenger;
        private string _exli_exporttyp;
        private string _exli_exportgruppe;
        private bool _exli_aktiv;
        private bool _exli_tage_vervollstaendigen;
        private byte _exli_frequenz;
        private DateTime _exli_uhrzeit;
        private short _exli_zeitraum;
        private byte _exli_tag;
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
        /// Compares every backing field by value. Strings use the ordinal static string.Equals, so
        /// two null strings match but null and empty do not.
        /// </summary>
        public bool Equals(Exli other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return _exli_key_exli == other._exli_key_exli && _exli_mandant == other._exli_mandant && string.Equals(_exli_empfaenger, other._exli_empfaenger) && string.Equals(_exli_exporttyp, other._exli_exporttyp) && string.Equals(_exli_exportgruppe, other._exli_exportgruppe) && _exli_aktiv.Equals(other._exli_aktiv) && _exli_tage_vervollstaendigen.Equals(other._exli_tage_vervollstaendigen) && _exli_frequenz == other._exli_frequenz && _exli_uhrzeit.Equals(other._exli_uhrzeit) && _exli_zeitraum == other._exli_zeitraum && _exli_tag == other._exli_tag;
        }

        /// <summary>
        /// Requires the exact runtime type, so a subclass instance never equals an Exli even with
        /// identical fields, which keeps equality symmetric.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;
            return Equals((Exli)obj);
        }

        /// <summary>
        /// Combines the same eleven fields that Equals compares, so equal objects always hash
        /// alike, and unchecked lets the repeated multiply by 397 wrap instead of throwing on
        /// overflow. Every field can change through its setter, which changes the hash, so an
        /// instance must not be modified while it sits in a hash-based collection.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = _exli_key_exli;
                // Worked step: key 5 starts the hash at 5, then 5*397 = 1985, and XOR with mandant
                // 1 gives 1984. Each later line multiplies the running value by 397 before mixing
                // in the next field.
                hashCode = (hashCode * 397) ^ _exli_mandant.GetHashCode();
                // A null string contributes 0 instead of calling GetHashCode on null.
                hashCode = (hashCode * 397) ^ (_exli_empfaenger != null ? _exli_empfaenger.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (_exli_exporttyp != null ? _exli_exporttyp.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (_exli_exportgruppe != null ? _exli_exportgruppe.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ _exli_aktiv.GetHashCode();
                hashCode = (hashCode * 397) ^ _exli_tage_vervollstaendigen.GetHashCode();
                hashCode = (hashCode * 397) ^ _exli_frequenz.GetHashCode();
                hashCode = (hashCode * 397) ^ _exli_uhrzeit.GetHashCode();
                hashCode = (hashCode * 397) ^ _exli_zeitraum.GetHashCode();
                hashCode = (hashCode * 397) ^ _exli_tag.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// The base identity uses only exli_key_exli, unlike Equals, which compares every field.
        /// </summary>
        protected override Dictionary<string, object> _ErmittleID()
        {
            return ErzeugeID(
                "exli_key_exli", exli_key_exli);
        }
        #endregion

        #region ISystemAbbildung Member
        /// <summary>
        /// An alias that reads and writes through exli_mandant, so setting Mandant goes through the
        /// same CheckPropertyChanged call.
        /// </summary>
        public byte Mandant
        {
            get { return exli_mandant; }
            set { exli_mandant = value; }
        }
        #endregion

        #region IExli Members
        public int exli_key_exli
        {
            get { return _exli_key_exli; }
            set { CheckPropertyChanged("exli_key_exli", ref _exli_key_exli, ref value); }
        }

        public byte exli_mandant
        {
            get { return _exli_mandant; }
            set { CheckPropertyChanged("exli_mandant", ref _exli_mandant, ref value); }
        }

        public string exli_empfaenger
        {
            get { return _exli_empfaenger; }
            set { CheckPropertyChanged("exli_empfaenger", ref _exli_empfaenger, ref value); }
        }

        public string exli_exporttyp
        {
            get { return _exli_exporttyp; }
            set { CheckPropertyChanged("exli_exporttyp", ref _exli_exporttyp, ref value); }
        }

        public string exli_exportgruppe
        {
            get { return _exli_exportgruppe; }
            set { CheckPropertyChanged("exli_exportgruppe", ref _exli_exportgruppe, ref value); }
        }

        public bool exli_aktiv
        {
            get { return _exli_aktiv; }
            set { CheckPropertyChanged("exli_aktiv", ref _exli_aktiv, ref value); }
        }

        public bool exli_tage_vervollstaendigen
        {
            get { return _exli_tage_vervollstaendigen; }
            set { CheckPropertyChanged("exli_tage_vervollstaendigen", ref _exli_tage_vervollstaendigen, ref value); }

        }

        public byte exli_frequenz
        {
            get { return _exli_frequenz; }
            set { CheckPropertyChanged("exli_frequenz", ref _exli_frequenz, ref value); }
        }

        /// <summary>
        /// exli_uhrzeit is a full DateTime, so Equals and the hash compare its whole value,
        /// including the date part, to the tick.
        /// </summary>
        public DateTime exli_uhrzeit
        {
            get { return _exli_uhrzeit; }
            set { CheckPropertyChanged("exli_uhrzeit", ref _exli_uhrzeit, ref value); }
        }

        public short exli_zeitraum
        {
            get { return _exli_zeitraum; }
            set { CheckPropertyChanged("exli_zeitraum", ref _exli_zeitraum, ref value); }

        }

        public byte exli_tag
        {
            get { return _exli_tag; }
            set { CheckPropertyChanged("exli_tag", ref _exli_tag, ref value); }
        }
        #endregion

        #region IDataErrorInfo Member
        /// <summary>
        /// Returns the object-level message from the shared validator, while the indexer asks about
        /// one named column.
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

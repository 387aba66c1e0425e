/*
 * Maps a record with three string columns onto AbbildungBasis, identified by eccl_gln alone. Each
 * setter passes the column name to the base CheckPropertyChanged, and validation messages come
 * from a shared EcclPruefung through the base ErmittleFehlermeldung.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
namespace GlobaleDefinitionen
{
    public class Eccl : AbbildungBasis, IAbbildung, IDataErrorInfo
    {
        #region Private Felder
        /// <summary>
        /// Static, so every Eccl instance passes this same validator object to
        /// ErmittleFehlermeldung.
        /// </summary>
        private static readonly IPruefung _Pruefung = new EcclPruefung();

        private string _eccl_gln;
        private string _eccl_id;
        private string _eccl_bez;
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
        /// The identifying key is eccl_gln alone, so two objects with the same gln but a different
        /// id or bez yield the same key dictionary.
        /// </summary>
        protected override Dictionary<string, object> _ErmittleID()
        {
            return ErzeugeID(
                        "eccl_gln", eccl_gln);
        }
        #endregion

        #region IEccl Members
        public string eccl_gln
        {
            get { return _eccl_gln; }
            set { CheckPropertyChanged("eccl_gln", ref _eccl_gln, ref value); }
        }

        public string eccl_id
        {
            get { return _eccl_id; }
            set { CheckPropertyChanged("eccl_id", ref _eccl_id, ref value); }
        }

        public string eccl_bez
        {
            get { return _eccl_bez; }
            set { CheckPropertyChanged("eccl_bez", ref _eccl_bez, ref value); }
        }
        #endregion

        #region IDataErrorInfo Member
        /// <summary>
        /// An empty column name asks the base for the object-level message, while the indexer below
        /// passes one specific column.
        /// </summary>
        public string Error
        {
            get { return base.ErmittleFehlermeldung(string.Empty, _Pruefung, this); }
        }
        public string this[string columnName]
        {
            get { return base.ErmittleFehlermeldung(columnName, _Pruefung, this); }
        }

        #endregion
    }
}

/*
 * Maps one row onto AbbildungBasis: a Mandant, two string columns, an active flag, and a start and
 * end DateTime. The base identity is exzl_lieferant together with exzl_exportgruppe. Mandant is an
 * alias of exzl_mandant, so both names share one backing field. Each setter passes its column name
 * to CheckPropertyChanged, and error texts come from a shared ExzlPruefung through
 * ErmittleFehlermeldung.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace GlobaleDefinitionen
{
    public class Exzl : AbbildungBasis, IAbbildung, IDataErrorInfo
    {
        #region Private Felder
        /// <summary>
        /// One static validator object shared by all instances.
        /// </summary>
        private static readonly IPruefung _Pruefung = new ExzlPruefung();

        private byte _exzl_mandant;
        private string _exzl_lieferant;
        private string _exzl_exportgruppe;
        private bool _exzl_aktiv;
        private DateTime _exzl_startdatum;
        private DateTime _exzl_enddatum;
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
        /// A composite key of two strings; Mandant, the flag and both dates are outside it, so rows
        /// that differ only in those share one identity.
        /// </summary>
        protected override Dictionary<string, object> _ErmittleID()
        {
            return ErzeugeID(
                "exzl_lieferant", exzl_lieferant,
                "exzl_exportgruppe", exzl_exportgruppe);
        }
        #endregion

        #region ISystemAbbildung Member
        /// <summary>
        /// Forwards to exzl_mandant, so both names share one backing field and one change path.
        /// </summary>
        public byte Mandant
        {
            get { return exzl_mandant; }
            set { exzl_mandant = value; }
        }
        #endregion

        #region IExzl Members
        public byte exzl_mandant
        {
            get { return _exzl_mandant; }
            set { CheckPropertyChanged("exzl_mandant", ref _exzl_mandant, ref value); }
        }

        public string exzl_lieferant
        {
            get { return _exzl_lieferant; }
            set { CheckPropertyChanged("exzl_lieferant", ref _exzl_lieferant, ref value); }
        }

        public string exzl_exportgruppe
        {
            get { return _exzl_exportgruppe; }
            set { CheckPropertyChanged("exzl_exportgruppe", ref _exzl_exportgruppe, ref value); }
        }

        public bool exzl_aktiv
        {
            get { return _exzl_aktiv; }
            set { CheckPropertyChanged("exzl_aktiv", ref _exzl_aktiv, ref value); }
        }

        /// <summary>
        /// Start and end are separate columns, and each setter reports only its own name to
        /// CheckPropertyChanged.
        /// </summary>
        public DateTime exzl_startdatum
        {
            get { return _exzl_startdatum; }
            set { CheckPropertyChanged("exzl_startdatum", ref _exzl_startdatum, ref value); }
        }

        public DateTime exzl_enddatum
        {
            get { return _exzl_enddatum; }
            set { CheckPropertyChanged("exzl_enddatum", ref _exzl_enddatum, ref value); }
        }
        #endregion

        #region IDataErrorInfo Member
        /// <summary>
        /// Asks for the whole-object message by passing an empty column name with the shared
        /// validator, while the indexer asks for one column by name.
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

/*
 * Holds one row of taum_ columns and exposes it as a comma-delimited FileHelpers record that also
 * reports data errors. Each taum_ setter passes its own name and its backing field by reference to
 * CheckPropertyChanged, while Filiale and Personal are plain decimal fields that are set directly.
 * Datum and Uhrzeit are read-only views that split taum_datum into a date string and a time
 * string. Validation messages for IDataErrorInfo come from ErmittleFehlermeldung, using one
 * TaumPruefung shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using FileHelpers;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// FileHelpers reads and writes this type as comma-separated records.
    /// </summary>
    [DelimitedRecord(",")]
    public class Taum : AbbildungBasis, IAbbildung, IDataErrorInfo
    {
        /// <summary>
        /// IgnoreDataMember keeps these inherited identity members out of data-contract
        /// serialization; each returns String.Empty whatever the object's state.
        /// </summary>
        [IgnoreDataMember]
        public override IComparable Kennzeichen
        {
            get
            {
                return String.Empty;
            }
        }

        [IgnoreDataMember]
        public override Object Schluessel
        {
            get
            {
                
                return String.Empty;
            }
        }

        [IgnoreDataMember]
        public override string Bezeichnung
        {
            get
            {
                
                return String.Empty;
            }
        }

        /// <summary>
        /// Filiale and Personal just store the assigned value, without the CheckPropertyChanged
        /// call that the taum_ setters make.
        /// </summary>
        private decimal _Filiale = default(decimal);
        
        public decimal  Filiale
        {
            get
            {
                return _Filiale;
            }
            set
            {
                _Filiale = value;
            }
        }

        private decimal _Personal = default(decimal);
        
        public decimal Personal
        {
            get
            {
                return _Personal;
            }
            set
            {
                _Personal = value;
            }
        }

       

        /// <summary>
        /// Formats taum_datum as year, month and day digits with no separators. It returns an empty
        /// string when taum_datum is null rather than reading .Value, which would throw.
        /// </summary>
        public string Datum
        {
            get
            {
                if (taum_datum == null)
                {
                    return string.Empty;
                }

               return taum_datum.Value.ToString("yyyyMMdd");
            }
        }

        /// <summary>
        /// Uses the same null rule as Datum. HH gives a 24-hour hour and seconds are dropped; in
        /// .NET custom formats the colon is replaced by the current culture's time separator.
        /// </summary>
        public string Uhrzeit
        {
            get
            {
                if (taum_datum == null)
                {
                    return string.Empty;
                }

                return taum_datum.Value.ToString("HH:mm");
            }
        }

        /// <summary>
        /// The ID is built from taum_id alone, under the key "taum_id".
        /// </summary>
        protected override Dictionary<String,Object> _ErmittleID()
        {
               
            return ErzeugeID("taum_id", taum_id);
        }


        /// <summary>
        /// Mandant is an alias for taum_mandant, so setting it goes through the same
        /// CheckPropertyChanged call.
        /// </summary>
        public byte Mandant
        {
            get
            {
                return this.taum_mandant; 
            }
            set
            {
               this.taum_mandant = value; 
            }
        }


        private int _taum_id = default(int);
        
        public  int taum_id
        {
            get
            {
                return _taum_id;
            }
            set
            {
                // This setter never assigns _taum_id itself; storing the value is left to
                // CheckPropertyChanged, which receives the field and the value by reference.
                CheckPropertyChanged( "taum_id", ref _taum_id, ref value);
            }
        }
    
        private byte _taum_mandant = default(byte);
        
        public  byte taum_mandant
        {
            get
            {
                return _taum_mandant;
            }
            set
            {
                CheckPropertyChanged( "taum_mandant", ref _taum_mandant, ref value);
            }
        }
    
        private DateTime? _taum_datum = default(DateTime?);
        
        public  DateTime? taum_datum
        {
            get
            {
                return _taum_datum;
            }
            set
            {
                CheckPropertyChanged( "taum_datum", ref _taum_datum, ref value);
            }
        }
    
        private int? _taum_key_fili = default(int?);
        
        public  int? taum_key_fili
        {
            get
            {
                return _taum_key_fili;
            }
            set
            {
                CheckPropertyChanged( "taum_key_fili", ref _taum_key_fili, ref value);
            }
        }
    
        private byte? _taum_kasse = default(byte?);
        
        public  byte? taum_kasse
        {
            get
            {
                return _taum_kasse;
            }
            set
            {
                CheckPropertyChanged( "taum_kasse", ref _taum_kasse, ref value);
            }
        }
    
        private string _taum_wgru_warengrp = default(string);
        
        /// <summary>
        /// StringLaenge annotates this column with a length of 6, while the other string columns
        /// carry 50.
        /// </summary>
        [StringLaenge(6)]
        public  string taum_wgru_warengrp
        {
            get
            {
                return _taum_wgru_warengrp;
            }
            set
            {
                CheckPropertyChanged( "taum_wgru_warengrp", ref _taum_wgru_warengrp, ref value);
            }
        }
    
        private string _taum_bonnr = default(string);
        
        [StringLaenge(50)]
        public  string taum_bonnr
        {
            get
            {
                return _taum_bonnr;
            }
            set
            {
                CheckPropertyChanged( "taum_bonnr", ref _taum_bonnr, ref value);
            }
        }
    
        private int? _taum_key_pers = default(int?);
        
        public  int? taum_key_pers
        {
            get
            {
                return _taum_key_pers;
            }
            set
            {
                CheckPropertyChanged( "taum_key_pers", ref _taum_key_pers, ref value);
            }
        }
    
        private decimal? _taum_vk_ist = default(decimal?);
        
        public  decimal? taum_vk_ist
        {
            get
            {
                return _taum_vk_ist;
            }
            set
            {
                CheckPropertyChanged( "taum_vk_ist", ref _taum_vk_ist, ref value);
            }
        }
    
        private decimal? _taum_ek_netto = default(decimal?);
        
        public  decimal? taum_ek_netto
        {
            get
            {
                return _taum_ek_netto;
            }
            set
            {
                CheckPropertyChanged( "taum_ek_netto", ref _taum_ek_netto, ref value);
            }
        }

        private int? _taum_menge = default(int?);

        public int? taum_menge
        {
            get
            {
                return _taum_menge;
            }
            set
            {
                CheckPropertyChanged("taum_menge", ref _taum_menge, ref value);
            }
        }

        private int? _taum_key_agru = default(int?);

        public int? taum_key_agru
        {
            get
            {
                return _taum_key_agru;
            }
            set
            {
                CheckPropertyChanged("taum_key_agru", ref _taum_key_agru, ref value);
            }
        }

        private string _taum_lianr = default(string);

        [StringLaenge(50)]
        public string taum_lianr
        {
            get
            {
                return _taum_lianr;
            }
            set
            {
                CheckPropertyChanged("taum_lianr", ref _taum_lianr, ref value);
            }
        }

        /// <summary>
        /// The object-level IDataErrorInfo message calls ErmittleFehlermeldung with an empty column
        /// name and the shared TaumPruefung.
        /// </summary>
        public string Error
        {
            get
            {
                return ErmittleFehlermeldung(String.Empty, _Pruefung, this);
            }
        }

        /// <summary>
        /// The per-column message is computed on every read from the column name, the shared
        /// TaumPruefung and this instance.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                return ErmittleFehlermeldung(columnName, _Pruefung, this);
            }
        }

        public Taum()
        {
        }

        /// <summary>
        /// Static, so one TaumPruefung instance serves every Taum; its FuehrePruefungenDurch
        /// returns a new FehlerObjekt on each call.
        /// </summary>
        private static readonly IPruefung _Pruefung = new TaumPruefung();
    }
}

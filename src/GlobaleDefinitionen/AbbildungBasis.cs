using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// Base of every table row: change notification, save status, record id and the error text of
    /// its check.
    /// </summary>
    [DataContract]
    public abstract class AbbildungBasis : IAbbildung, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        [IgnoreDataMember]
        public abstract IComparable Kennzeichen { get; }

        [IgnoreDataMember]
        public abstract object Schluessel { get; }

        [IgnoreDataMember]
        public abstract string Bezeichnung { get; }

        [DataMember]
        public ElementStatus Status { get; set; }

        /// <summary>
        /// The key columns of the row with their values.
        /// </summary>
        protected virtual Dictionary<string, object> _ErmittleID()
        {
            return new Dictionary<string, object>();
        }

        /// <summary>
        /// Takes column names and values in turn: ("a", 1, "b", 2).
        /// </summary>
        protected Dictionary<string, object> ErzeugeID(params object[] felderUndWerte)
        {
            var id = new Dictionary<string, object>();
            for (var i = 0; i + 1 < felderUndWerte.Length; i += 2)
            {
                id.Add((string)felderUndWerte[i], felderUndWerte[i + 1]);
            }
            return id;
        }

        /// <summary>
        /// Sets the field when the value differs, marks a row that stands in the database as changed
        /// and tells the listeners.
        /// </summary>
        protected void CheckPropertyChanged<T>(string name, ref T feld, ref T wert)
        {
            if (EqualityComparer<T>.Default.Equals(feld, wert))
            {
                return;
            }

            feld = wert;
            if (Status == ElementStatus.Unveraendert || Status == ElementStatus.Geladen || Status == ElementStatus.ImServerGespeichert)
            {
                Status = ElementStatus.Geaendert;
            }
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// The messages of the check for one column (all columns when empty), or an empty text.
        /// </summary>
        protected string ErmittleFehlermeldung(string spalte, IPruefung pruefung, object element)
        {
            var fehler = pruefung.Pruefe(element, spalte);
            return fehler.HatFehler() ? fehler.Fehlermeldungen.ToString() : string.Empty;
        }
    }
}

using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// Abbildung der Datenbanktabelle
    /// </summary>
    public class Fiko : AbbildungBasis, System.IEquatable<Fiko>, IAbbildung
    {
        /// <summary>
        /// Key fields of the booking mapping. Equals and GetHashCode compare these together with
        /// fiko_schluessel and fiko_konto, but never fiko_editor or fiko_editdat.
        /// </summary>
        private byte _fiko_mandant;
        /// <summary>
        /// Index: VERERBT <see cref="Fiko.fiko_editdat"/>
        /// </summary>
        [IndexNotationAttribute("VERERBT Fiko.fiko_editdat")]
        public byte fiko_mandant { get { return _fiko_mandant; } set { CheckPropertyChanged("fiko_mandant", ref _fiko_mandant, ref value); } }

        private int _fiko_posart;
        /// <summary>
        /// Index: VERERBT <see cref="Fiko.fiko_editdat"/>
        /// </summary>
        [IndexNotationAttribute("VERERBT Fiko.fiko_editdat")]
        public int fiko_posart { get { return _fiko_posart; } set { CheckPropertyChanged("fiko_posart", ref _fiko_posart, ref value); } }

        private int _fiko_mwstkz;
        /// <summary>
        /// Index: VERERBT <see cref="Fiko.fiko_editdat"/>
        /// </summary>
        [IndexNotationAttribute("VERERBT Fiko.fiko_editdat")]
        public int fiko_mwstkz { get { return _fiko_mwstkz; } set { CheckPropertyChanged("fiko_mwstkz", ref _fiko_mwstkz, ref value); } }

        /// <summary>
        /// At most 3 characters, as set by StringLaenge.
        /// </summary>
        private string _fiko_mwst_land;
        /// <summary>
        /// Index: VERERBT <see cref="Fiko.fiko_editdat"/><br />
        /// Länge: 3
        /// </summary>
        [StringLaenge(3)]
        [IndexNotationAttribute("VERERBT Fiko.fiko_editdat")]
        public string fiko_mwst_land { get { return _fiko_mwst_land; } set { CheckPropertyChanged("fiko_mwst_land", ref _fiko_mwst_land, ref value); } }

        private decimal _fiko_mwst_prozent;
        /// <summary>
        /// Index: VERERBT <see cref="Fiko.fiko_editdat"/>
        /// </summary>
        [IndexNotationAttribute("VERERBT Fiko.fiko_editdat")]
        public decimal fiko_mwst_prozent { get { return _fiko_mwst_prozent; } set { CheckPropertyChanged("fiko_mwst_prozent", ref _fiko_mwst_prozent, ref value); } }

        /// <summary>
        /// At most 30 characters. It is part of both the equality comparison and the ID from
        /// _ErmittleID.
        /// </summary>
        private string _fiko_bezeichnung;
        /// <summary>
        /// Index: VERERBT <see cref="Fiko.fiko_editdat"/><br />
        /// Länge: 30
        /// </summary>
        [StringLaenge(30)]
        [IndexNotationAttribute("VERERBT Fiko.fiko_editdat")]
        public string fiko_bezeichnung { get { return _fiko_bezeichnung; } set { CheckPropertyChanged("fiko_bezeichnung", ref _fiko_bezeichnung, ref value); } }

        /// <summary>
        /// Nullable, so two records are equal here only if both values are null or both hold the
        /// same value.
        /// </summary>
        private int? _fiko_schluessel;
        /// <summary>
        /// Index: IGNORIEREN
        /// </summary>
        [IndexNotationAttribute("IGNORIEREN")]
        public int? fiko_schluessel { get { return _fiko_schluessel; } set { CheckPropertyChanged("fiko_schluessel", ref _fiko_schluessel, ref value); } }

        /// <summary>
        /// At most 50 characters. The account is compared in Equals but is not part of the ID.
        /// </summary>
        private string _fiko_konto;
        /// <summary>
        /// Index: IGNORIEREN<br />
        /// Länge: 50
        /// </summary>
        [StringLaenge(50)]
        [IndexNotationAttribute("IGNORIEREN")]
        public string fiko_konto { get { return _fiko_konto; } set { CheckPropertyChanged("fiko_konto", ref _fiko_konto, ref value); } }

        private short _fiko_editor;
        /// <summary>
        /// Index: IGNORIEREN
        /// </summary>
        [IndexNotationAttribute("IGNORIEREN")]
        public short fiko_editor { get { return _fiko_editor; } set { CheckPropertyChanged("fiko_editor", ref _fiko_editor, ref value); } }

        /// <summary>
        /// Edit metadata. It is left out of Equals and GetHashCode, so a record edited again still
        /// counts as equal when its content is unchanged.
        /// </summary>
        private System.DateTime _fiko_editdat;
        /// <summary>
        /// Index: IGNORIEREN
        /// </summary>
        [IndexNotationAttribute("IGNORIEREN")]
        public System.DateTime fiko_editdat { get { return _fiko_editdat; } set { CheckPropertyChanged("fiko_editdat", ref _fiko_editdat, ref value); } }

        /// <summary>
        /// Das Kennzeichen des Datensatzes
        /// </summary>
        [IgnoreDataMember]
        public override System.IComparable Kennzeichen { get { return string.Empty; } }

        /// <summary>
        /// Der Primärschlüssel des Datensatzes
        /// </summary>
        [IgnoreDataMember]
        public override object Schluessel { get { return string.Empty; } }

        /// <summary>
        /// Eine kurze, möglichst einzeilige Bezeichnung des Datensatzes.<br />
        /// Wird z.B. bei der Anzeige im DataGrid verwendet.
        /// </summary>
        [IgnoreDataMember]
        public override string Bezeichnung { get { return string.Empty; } }

        /// <summary>
        /// Überschreibt die <see cref="M:System.Object.ToString"/>-Methode
        /// </summary>
        /// <returns>Zeichenketten-Repräsentation des aktuellen <see cref="T:System.Object"/>.</returns>
        public override string ToString()
        {
            // Shows the key values together with the account and the join key. Editor and edit
            // date are left out.
            return string.Format("Mandant {0}, PosArt {1}, MwSt {2}-{3}-{4}, Bezeichnung {5}, Konto {6}, JoinSchluessel {7}",
                fiko_mandant, fiko_posart, fiko_mwstkz, fiko_mwst_land, fiko_mwst_prozent, fiko_bezeichnung, fiko_konto, fiko_schluessel);
        }

        /// <summary>
        /// Gibt an, ob das aktuelle Objekt dem anderen Objekt vom selben Typ entspricht.
        /// </summary>
        /// <returns>
        /// true, wenn das aktuelle Objekt gleich dem <paramref name="other"/>-Parameter ist, andernfalls false.
        /// </returns>
        /// <param name="other">Ein Objekt, das mit diesem Objekt verglichen werden soll.</param>
        public bool Equals(Fiko other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Compares the fields directly, so a null string equals only another null. If a field
            // is added here, add it to GetHashCode too, so equal objects still hash alike.
            return _fiko_mandant == other._fiko_mandant && _fiko_posart == other._fiko_posart && _fiko_mwstkz == other._fiko_mwstkz && string.Equals(_fiko_mwst_land, other._fiko_mwst_land) && _fiko_mwst_prozent == other._fiko_mwst_prozent && string.Equals(_fiko_bezeichnung, other._fiko_bezeichnung) && _fiko_schluessel == other._fiko_schluessel && string.Equals(_fiko_konto, other._fiko_konto);
        }

        /// <summary>
        /// Bestimmt, ob das angegebene Objekt dem aktuellen Objekt entspricht.
        /// </summary>
        /// <returns>
        /// true, wenn das angegebene Objekt mit dem aktuellen Objekt übereinstimmt, andernfalls false.
        /// </returns>
        /// <param name="obj">Das Objekt, das mit dem aktuellen Objekt verglichen werden soll. </param>
        /// <filterpriority>2</filterpriority>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Exact type check, so an instance of a derived type is never equal to a Fiko.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((Fiko)obj);
        }

        /// <summary>
        /// Dient als die Standardhashfunktion.
        /// </summary>
        /// <returns>
        /// Ein Hashcode für das aktuelle <see cref="T:System.Object"/>.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        public override int GetHashCode()
        {
            // Overflow is expected here and wraps around instead of throwing. For example, with
            // mandant 1 and posart 2 the first steps give 1 * 397 ^ 2 = 399.
            unchecked
            {
                var hashCode = _fiko_mandant.GetHashCode();
                hashCode = (hashCode * 397) ^ _fiko_posart;
                hashCode = (hashCode * 397) ^ _fiko_mwstkz;
                // A null string adds 0, so null and a string whose hash code is 0 cannot be told
                // apart at this step. Equals still separates them.
                hashCode = (hashCode * 397) ^ (_fiko_mwst_land != null ? _fiko_mwst_land.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ _fiko_mwst_prozent.GetHashCode();
                hashCode = (hashCode * 397) ^ (_fiko_bezeichnung != null ? _fiko_bezeichnung.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ _fiko_schluessel.GetHashCode();
                hashCode = (hashCode * 397) ^ (_fiko_konto != null ? _fiko_konto.GetHashCode() : 0);
                return hashCode;
            }
        }

        /// <summary>
        /// Ermittelt die ID für diese Instanz.
        /// </summary>
        /// <returns>Schlüssel-/Wert-Liste der ID</returns>
        protected override Dictionary<string, object> _ErmittleID()
        {
            // The ID leaves out the client (mandant), the account and the join key. Two records
            // that differ only in those fields get the same ID.
            return ErzeugeID("fiko_posart", fiko_posart, "fiko_mwstkz", fiko_mwstkz, "fiko_mwst_land", fiko_mwst_land, "fiko_mwst_prozent", fiko_mwst_prozent, "fiko_bezeichnung", fiko_bezeichnung);
        }

        /// <summary>
        /// One shared validator for all instances. Error and the indexer both run it.
        /// </summary>
        private static readonly IPruefung _Pruefung = new FikoPruefung();

        /// <summary>
        /// Liefert die Fehlermeldung für die gesamte <see cref="T:GlobaleDefinitionen.Fiko"/>-Instanz (Schnittstellen-Implementierung)
        /// </summary>
        public string Error { get { return ErmittleFehlermeldung(string.Empty, _Pruefung, this); } }

        /// <summary>
        /// Liefert die Fehlermeldung für die angegebene Eigenschaft (Schnittstellen-Implementierung)
        /// </summary>
        /// <param name="columnName">Der Name der Eigenschaft</param>
        /// <returns>Die Fehlermeldung für die Eigenschaft.<br />Bei erkannten redundanten Feldinhalten wird <see cref="F:System.String.Empty"/> geliefert</returns>
        public string this[string columnName] { get { return ErmittleFehlermeldung(columnName, _Pruefung, this); } }

        /// <summary>
        /// Mandantennummer
        /// </summary>
        public byte Mandant { get { return fiko_mandant; } set { fiko_mandant = value; } }
    }
}

using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// Abbildung der Datenbanktabelle
    /// </summary>
    public class Fkfi : AbbildungBasis, IAbbildung
    {
        /// <summary>
        /// Fields joined in from other tables. Neither takes part in the ID.
        /// </summary>
        private decimal _fili_fili;
        /// <summary>
        /// Index: IGNORIEREN
        /// </summary>
        [IndexNotationAttribute("IGNORIEREN")]
        public decimal fili_fili { get { return _fili_fili; } set { CheckPropertyChanged("fili_fili", ref _fili_fili, ref value); } }

        private string _mans_hauswaer;
        /// <summary>
        /// Index: IGNORIEREN
        /// </summary>
        [IndexNotationAttribute("IGNORIEREN")]
        public string mans_hauswaer { get { return _mans_hauswaer; } set { CheckPropertyChanged("mans_hauswaer", ref _mans_hauswaer, ref value); } }

        /// <summary>
        /// Client, branch key and client number together form the unique index.
        /// </summary>
        private byte _fkfi_mandant;
        /// <summary>
        /// Index: EINDEUTIG <see cref="Fkfi.fkfi_key_fili"/>-<see cref="Fkfi.fkfi_mandantennr"/>
        /// </summary>
        [IndexNotationAttribute("EINDEUTIG Fkfi.fkfi_key_fili-Fkfi.fkfi_mandantennr")]
        public byte fkfi_mandant { get { return _fkfi_mandant; } set { CheckPropertyChanged("fkfi_mandant", ref _fkfi_mandant, ref value); } }

        private int _fkfi_key_fili;
        /// <summary>
        /// Index: EINDEUTIG <see cref="Fkfi.fkfi_mandant"/>-<see cref="Fkfi.fkfi_mandantennr"/>
        /// </summary>
        [IndexNotationAttribute("EINDEUTIG Fkfi.fkfi_mandant-Fkfi.fkfi_mandantennr")]
        public int fkfi_key_fili { get { return _fkfi_key_fili; } set { CheckPropertyChanged("fkfi_key_fili", ref _fkfi_key_fili, ref value); } }

        private int _fkfi_mandantennr;
        /// <summary>
        /// Index: EINDEUTIG <see cref="Fkfi.fkfi_mandant"/>-<see cref="Fkfi.fkfi_key_fili"/>
        /// </summary>
        [IndexNotationAttribute("EINDEUTIG Fkfi.fkfi_mandant-Fkfi.fkfi_key_fili")]
        public int fkfi_mandantennr { get { return _fkfi_mandantennr; } set { CheckPropertyChanged("fkfi_mandantennr", ref _fkfi_mandantennr, ref value); } }

        private int _fkfi_kostenstelle;
        /// <summary>
        /// Index: IGNORIEREN
        /// </summary>
        [IndexNotationAttribute("IGNORIEREN")]
        public int fkfi_kostenstelle { get { return _fkfi_kostenstelle; } set { CheckPropertyChanged("fkfi_kostenstelle", ref _fkfi_kostenstelle, ref value); } }

        private int _fkfi_konto;
        /// <summary>
        /// Index: IGNORIEREN
        /// </summary>
        [IndexNotationAttribute("IGNORIEREN")]
        public int fkfi_konto { get { return _fkfi_konto; } set { CheckPropertyChanged("fkfi_konto", ref _fkfi_konto, ref value); } }

        private short _fkfi_editor;
        /// <summary>
        /// Index: IGNORIEREN
        /// </summary>
        [IndexNotationAttribute("IGNORIEREN")]
        public short fkfi_editor { get { return _fkfi_editor; } set { CheckPropertyChanged("fkfi_editor", ref _fkfi_editor, ref value); } }

        private System.DateTime _fkfi_editdat;
        /// <summary>
        /// Index: IGNORIEREN
        /// </summary>
        [IndexNotationAttribute("IGNORIEREN")]
        public System.DateTime fkfi_editdat { get { return _fkfi_editdat; } set { CheckPropertyChanged("fkfi_editdat", ref _fkfi_editdat, ref value); } }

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
        /// Ermittelt die ID für diese Instanz.
        /// </summary>
        /// <returns>Schlüssel-/Wert-Liste der ID</returns>
        protected override Dictionary<string, object> _ErmittleID()
        {
            // The ID holds the full three-part unique index.
            return ErzeugeID("fkfi_mandant", fkfi_mandant, "fkfi_key_fili", fkfi_key_fili, "fkfi_mandantennr", fkfi_mandantennr);
        }

        /// <summary>
        /// Shared validator used by Error and by the column indexer.
        /// </summary>
        private static readonly IPruefung _Pruefung = new FkfiPruefung();

        /// <summary>
        /// Liefert die Fehlermeldung für die gesamte <see cref="T:GlobaleDefinitionen.Fkfi"/>-Instanz (Schnittstellen-Implementierung)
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
        public byte Mandant { get { return fkfi_mandant; } set { fkfi_mandant = value; } }
    }
}

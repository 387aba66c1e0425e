/*
 * Subclasses set the statement fields in the two definition hooks. These run inside the base
 * constructor, before a subclass constructor body, so they can use field initializers but not
 * values that the subclass constructor assigns. Every public read or write first stores the
 * ServerParameter through _PruefeServerParameter, then opens one connection per statement;
 * _ErstelleBefehl reads the stored value for @Mandant, so this order has to hold. Reading goes
 * through _LiesDatenInListeAus, which builds each row with ErzeugeDatenObjektAus and then
 * _AktualisiereDatenobjektAus. Writing takes its parameters from the overridable lists and uses
 * the affected row count.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Reflection;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Base of the mappers: the subclass defines its statements and how a row becomes an object;
    /// this class runs them. @Mandant is always bound from the ServerParameter; filters fill the
    /// placeholder or are appended (see FilterSql). Rows are saved by their ElementStatus: Neu is
    /// inserted, Geaendert updated, None updated or else inserted; the others are left alone.
    /// </summary>
    public abstract class DatenMapper<T> : IDatenMapper<T> where T : class
    {
        #region Felder

        /// <summary>
        /// Statement texts filled by the subclass hooks. HoleAlle uses _SqlSelectAlle, Speichere
        /// uses _SqlInsert and _SqlUpdate, Loesche uses _SqlDelete and LoescheFuerFilter uses
        /// _SqlDeleteFuerFilter.
        /// </summary>
        protected string _SqlSelectAlle;
        protected string _SqlSelectEinen;
        protected string _SqlSelectKurzliste;
        protected string _SqlSelectSuchergebnis;
        protected string _SqlUpdate;
        protected string _SqlInsert;
        protected string _SqlDelete;
        protected string _SqlDeleteFuerFilter;
        protected ServerParameter _ServerParameter;
        protected readonly IDbZugriff _DbZugriff;

        #endregion

        #region Konstruktoren

        protected DatenMapper()
            : this(DatenzugriffFabrik.Erzeuge<IDbZugriff>())
        {
        }

        protected DatenMapper(IDbZugriff dbZugriff)
        {
            _DbZugriff = dbZugriff;
            AktuelleFehlermeldungen = new FehlerObjekt();
            _DefiniereGenerierteSqlStatements();
            _DefiniereZusaetzlicheSqlStatements();
        }

        #endregion

        public FehlerObjekt AktuelleFehlermeldungen { get; set; }

        #region Überschreibbare Methoden

        protected virtual void _DefiniereGenerierteSqlStatements()
        {
        }

        protected virtual void _DefiniereZusaetzlicheSqlStatements()
        {
        }

        /// <summary>
        /// A new row whose public properties are filled from the columns of the same name.
        /// </summary>
        public virtual T ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // Needs a public parameterless constructor on T; Activator.CreateInstance throws
            // otherwise.
            var element = (T)Activator.CreateInstance(typeof(T));
            for (var i = 0; i < datensatz.FieldCount; i++)
            {
                // Columns match properties regardless of case. A column with no writable property
                // of that name is skipped, and so is a null value, so those properties keep what
                // the constructor set.
                var eigenschaft = typeof(T).GetProperty(datensatz.GetName(i), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (eigenschaft != null && eigenschaft.CanWrite && !datensatz.IsDBNull(i))
                {
                    eigenschaft.SetValue(element, _Wandle(datensatz.GetValue(i), eigenschaft.PropertyType));
                }
            }
            return element;
        }

        protected virtual T _AktualisiereDatenobjektAus(IDataRecord datensatz, T element)
        {
            return element;
        }

        protected virtual void _LiesDatenInListeAus(IDataReader reader, IList<T> ergebnisliste)
        {
            while (reader.Read())
            {
                // Each row is built and then passed to _AktualisiereDatenobjektAus, where a
                // subclass can fill what the plain mapping leaves out.
                ergebnisliste.Add(ErzeugeUndAktualisiereDatenObjektAus(reader));
            }
        }

        protected virtual IDataParameter[] _ErstelleParameterListeFuerSpeicherung(T element)
        {
            return new IDataParameter[0];
        }

        protected virtual IDataParameter[] _ErstelleParameterListeFuerLoeschung(T element)
        {
            return new IDataParameter[0];
        }

        protected virtual void _PruefeSchluesselFelder(T element)
        {
        }

        protected virtual void _SetzeAktuelleFehlermeldungenFuer(T element)
        {
            AktuelleFehlermeldungen = new FehlerObjekt();
        }

        #endregion

        #region Lesen

        public T ErzeugeUndAktualisiereDatenObjektAus(IDataRecord datensatz)
        {
            return _AktualisiereDatenobjektAus(datensatz, ErzeugeDatenObjektAus(datensatz));
        }

        public ObservableCollection<T> HoleAlle(ServerParameter serverParameter)
        {
            return HoleAlleFuerFilter(serverParameter, new List<Filterkriterium>());
        }

        public ObservableCollection<T> HoleAlleFuerFilter(ServerParameter serverParameter, IList<Filterkriterium> filter)
        {
            return new ObservableCollection<T>(_HoleAlleFuerFilter(serverParameter, filter, _SqlSelectAlle));
        }

        protected IList<T> _HoleAlleFuerFilter(ServerParameter serverParameter, IList<Filterkriterium> filter, string sql)
        {
            var filterSql = new FilterSql();
            var text = filterSql.Anwenden(sql, filter);
            // The filter's parameters and the rewritten text go to one command, so the @FP names
            // match.
            return _FuehreSqlStatementAus(serverParameter, filterSql.Parameter.ToArray(), text);
        }

        protected IList<T> _FuehreSqlStatementAus(ServerParameter serverParameter, string sql)
        {
            return _FuehreSqlStatementAus(serverParameter, new IDataParameter[0], sql);
        }

        /// <summary>
        /// Runs the statement and reads its rows, if any, through _LiesDatenInListeAus.
        /// </summary>
        protected IList<T> _FuehreSqlStatementAus(ServerParameter serverParameter, IDataParameter[] parameter, string sql)
        {
            _PruefeServerParameter(serverParameter);
            var ergebnisliste = new List<T>();
            using (var verbindung = _DbZugriff.ErzeugeVerbindung())
            {
                verbindung.Open();
                // Connection, command and reader are disposed once all rows are read, so the list
                // is complete before return.
                using (var befehl = _ErstelleBefehl(verbindung, parameter, sql))
                using (var reader = befehl.ExecuteReader())
                {
                    _LiesDatenInListeAus(reader, ergebnisliste);
                }
            }
            return ergebnisliste;
        }

        /// <summary>
        /// The value of a column converted to R; default(R) for DBNull and for a column the result
        /// does not hold.
        /// </summary>
        protected R _ErmittleWert<R>(IDataRecord datensatz, string spalte)
        {
            var index = -1;
            for (var i = 0; i < datensatz.FieldCount; i++)
            {
                // The first column whose name matches, ignoring case, wins.
                if (string.Equals(datensatz.GetName(i), spalte, StringComparison.OrdinalIgnoreCase))
                {
                    index = i;
                    break;
                }
            }
            if (index < 0 || datensatz.IsDBNull(index))
            {
                return default(R);
            }

            // Example: a decimal column holding 42 read as int gives 42 through
            // Convert.ChangeType; 42.7 gives 43, since that conversion rounds.
            return (R)_Wandle(datensatz.GetValue(index), typeof(R));
        }

        private static object _Wandle(object wert, Type typ)
        {
            // Date values are first turned into a DateTime at midnight, so DateTime targets accept
            // date columns.
            if (wert is DateOnly datum)
            {
                wert = datum.ToDateTime(TimeOnly.MinValue);
            }
            if (typ.IsInstanceOfType(wert))
            {
                return wert;
            }
            // Nullable targets are converted to their underlying type; for example, an int column
            // into a decimal? property yields a boxed decimal, which the setter accepts.
            return Convert.ChangeType(wert, Nullable.GetUnderlyingType(typ) ?? typ, System.Globalization.CultureInfo.InvariantCulture);
        }

        #endregion

        #region Schreiben

        public virtual void Speichere(ServerParameter serverParameter, T element)
        {
            _PruefeServerParameter(serverParameter);
            // The key check and the error collection run before any statement. A subclass that
            // records errors in _SetzeAktuelleFehlermeldungenFuer stops the save without a
            // database call.
            _PruefeSchluesselFelder(element);
            _SetzeAktuelleFehlermeldungenFuer(element);
            if (AktuelleFehlermeldungen.HatFehler())
            {
                return;
            }

            var abbildung = element as IAbbildung;
            // A row that is not an IAbbildung is treated as None.
            var status = abbildung == null ? ElementStatus.None : abbildung.Status;
            var parameter = _ErstelleParameterListeFuerSpeicherung(element);
            switch (status)
            {
                case ElementStatus.Neu:
                    _FuehreAus(_SqlInsert, parameter);
                    break;
                case ElementStatus.Geaendert:
                    _FuehreAus(_SqlUpdate, parameter);
                    break;
                case ElementStatus.None:
                    // Update first; zero affected rows means the row is not there yet, so it is
                    // inserted. The insert gets a freshly built parameter list rather than the
                    // objects already added to the update command.
                    if (_FuehreAus(_SqlUpdate, parameter) == 0)
                    {
                        _FuehreAus(_SqlInsert, _ErstelleParameterListeFuerSpeicherung(element));
                    }
                    break;
                // Any other status, such as Unveraendert, writes nothing and leaves the status as
                // it was.
                default:
                    return;
            }
            if (abbildung != null)
            {
                // Only reached after a statement ran; saving the same object again with this
                // status falls into the default case.
                abbildung.Status = ElementStatus.ImServerGespeichert;
            }
        }

        public virtual void SpeichereListe(ServerParameter serverParameter, IList<T> elemente)
        {
            // Each element is saved over its own connection, one after another; an exception stops
            // the loop at that element.
            foreach (var element in elemente)
            {
                Speichere(serverParameter, element);
            }
        }

        public void Loesche(ServerParameter serverParameter, T element)
        {
            _PruefeServerParameter(serverParameter);
            _PruefeSchluesselFelder(element);
            _FuehreAus(_SqlDelete, _ErstelleParameterListeFuerLoeschung(element));
        }

        public void LoescheFuerFilter(ServerParameter serverParameter, IList<Filterkriterium> filter)
        {
            _PruefeServerParameter(serverParameter);
            // Clears earlier errors; the filtered delete itself records none.
            AktuelleFehlermeldungen = new FehlerObjekt();
            var filterSql = new FilterSql();
            // An empty filter leaves _SqlDeleteFuerFilter as it is, so the delete covers whatever
            // that statement covers on its own.
            _FuehreAus(filterSql.Anwenden(_SqlDeleteFuerFilter, filter), filterSql.Parameter.ToArray());
        }

        private int _FuehreAus(string sql, IDataParameter[] parameter)
        {
            using (var verbindung = _DbZugriff.ErzeugeVerbindung())
            {
                verbindung.Open();
                using (var befehl = _ErstelleBefehl(verbindung, parameter, sql))
                {
                    // Returns the affected row count that Speichere uses to choose between update
                    // and insert.
                    return befehl.ExecuteNonQuery();
                }
            }
        }

        #endregion

        #region Hilfsmethoden

        private IDbCommand _ErstelleBefehl(IDbConnection verbindung, IEnumerable<IDataParameter> parameter, string sql)
        {
            var befehl = verbindung.CreateCommand();
            befehl.CommandText = sql;
            befehl.CommandTimeout = _DbZugriff.CommandTimeout;
            var namen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            // Null entries are skipped; the names are collected ignoring case to see whether the
            // caller already bound @Mandant.
            foreach (var einzeln in parameter.Where(x => x != null))
            {
                namen.Add(einzeln.ParameterName);
                befehl.Parameters.Add(einzeln);
            }
            if (!namen.Contains("@Mandant"))
            {
                // Added to every command that lacks it, even when the statement text has no
                // @Mandant.
                befehl.Parameters.Add(_DbZugriff.ErzeugeParameter("@Mandant", _ServerParameter.Mandant));
            }
            return befehl;
        }

        protected void _PruefeServerParameter(ServerParameter serverParameter)
        {
            _ServerParameter = serverParameter ?? throw new ArgumentNullException(nameof(serverParameter));
        }

        /// <summary>
        /// Starts a new operation: the errors of the last one are cleared.
        /// </summary>
        protected void _Initialisiere()
        {
            AktuelleFehlermeldungen = new FehlerObjekt();
        }

        #endregion
    }
}

/*
 * Runs a given SQL statement and writes its result set as a delimited text file, returning an
 * empty FehlerObjekt on success or, after logging, a generic error. Each call first resets the
 * format to the defaults (semicolon, quoted strings, Encoding.Default, plain decimal text), then
 * applies customer-specific changes, opens a reader, and writes an optional header plus one line
 * per row only if rows exist. The reader is closed on both the success and the failure path. The
 * format settings live in fields that each call rewrites, so concurrent calls on one instance
 * would share them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using GlobaleDefinitionen;
using ElvoNex.Datenzugriff;
using ElvoNex.Implementationen.Exporte.Abbildungen;
using Implementationen;

namespace ElvoNex.Implementationen.Exporte
{
    public class SqlSkriptCsvDateiErzeuger : ISqlSkriptCsvDateiErzeuger
    {
        private readonly IStreamWriterBereitsteller _StreamWriter;
        private readonly IAbfragenAusfuehrer _AbfragenAusfuehrer;
        private string _Separator;
        private Encoding _EncodingTyp;
        private string _Anfuehrungszeichen;
        private bool _DecimalOhneTausendeTrennzeichenFormatieren;

        public SqlSkriptCsvDateiErzeuger() : this(new StreamWriterBereitsteller(), new AbfragenAusfuehrer())
        { }

        protected Func<DataTable> _ErzeugeDataTable = () => new DataTable();
        public SqlSkriptCsvDateiErzeuger(IStreamWriterBereitsteller streamWriter, IAbfragenAusfuehrer abfragenAusfuehrer)
        {
            _StreamWriter = streamWriter;
            _AbfragenAusfuehrer = abfragenAusfuehrer;
            DbZugriffSql dbZugriffSql = new DbZugriffSql();
            // A long timeout of 3600 is set on the database access before the executor is
            // initialised with it.
            dbZugriffSql.SetzeCommandTimeout(3600);
            _AbfragenAusfuehrer.Initialisiere(dbZugriffSql);
        }

        public FehlerObjekt Erzeuge(ServerParameter serverParameter, SqlSkriptCsvDateiErzeugerParameter parameter)
        {
            IDataReader reader = null;
            try
            {
                _InitialisierePlatzhalter();
                _PruefeKundeUndSetzeKundenabweichungen(serverParameter, parameter);
                // The statement runs as plain text with no parameters.
                reader = _AbfragenAusfuehrer.ErstelleReader(serverParameter, parameter.SqlStatement, new IDataParameter[] {}, CommandType.Text);
                bool ergebnisseGefunden = _PruefeAufErgebnisse(reader);
                // With no rows the writer is never initialised, so nothing is written, yet the
                // call still returns success.
                if (ergebnisseGefunden)
                {
                    _LiesDatenAusUndSchreibeInDatei(reader, parameter.ErgebnisDatei, parameter.ErgebnisMitKopf);
                }
                _SchliesseReader(reader);
                return new FehlerObjekt();
            }
            catch (Exception ex)
            {
                _SchliesseReader(reader);
                LogSchreiber.SchreibeLogEintrag(LogLevel.Error, ex.ToString(), serverParameter.UserId, "TaskAusfuehrer", ex);
                // The full exception goes only to the log; the caller sees a fixed message.
                return new FehlerObjekt("Fehler beim Schreiben in die CSV-Datei.");
            }
        }

        private void _InitialisierePlatzhalter()
        {
            _Separator = ";";
            _EncodingTyp = Encoding.Default;
            _Anfuehrungszeichen = "\"";
            _DecimalOhneTausendeTrennzeichenFormatieren = false;
        }

        private void _PruefeKundeUndSetzeKundenabweichungen(ServerParameter serverParameter, SqlSkriptCsvDateiErzeugerParameter parameter)
        {
            // A match on either the dealer id or the database name enables the overrides below.
            if (!"I11614".Equals(serverParameter.Haendlerid) && !"I11614".Equals(serverParameter.DbName))
            {
                return;
            }
            // For this customer, decimals are written with invariant-style two-place formatting in
            // _TrageWerteEin.
            _DecimalOhneTausendeTrennzeichenFormatieren = true;
            if (!"ExportElektronischePreisetiketten inkl. Modell.sql".Equals(parameter.Scriptname))
            {
                return;
            }
            // Only for this one named script: pipe separator, unquoted strings and UTF-8.
            _Separator = "|";
            _Anfuehrungszeichen = string.Empty;
            _EncodingTyp = Encoding.UTF8;
        }

        private bool _PruefeAufErgebnisse(IDataReader reader)
        {
            // Only an SqlDataReader can report rows in advance; any other reader is treated as
            // having rows.
            var sqlReader = reader as System.Data.SqlClient.SqlDataReader;
            if (sqlReader == null) return true;
            return sqlReader.HasRows;
        }

        protected virtual void _LiesDatenAusUndSchreibeInDatei(IDataReader reader, string ergebnisDatei, bool schreibeKopfzeile)
        {
            string kopfzeile = string.Empty;
            if (schreibeKopfzeile)
            {
                // Built before the writer opens, since only the column names of the reader are
                // needed.
                kopfzeile = _ErzeugeKopfZeile(reader);
            }
            _StreamWriter.Initialisiere(ergebnisDatei, false, _EncodingTyp);
            // Disposes the writer after the last line, also on exception; the next call
            // initialises it again.
            using (_StreamWriter)
            {
                if (schreibeKopfzeile)
                {
                    _StreamWriter.SchreibeZeile(kopfzeile);
                }
                _LeseUndSchreibeDaten(reader);
            }
        }

        private void _SchliesseReader(IDataReader reader)
        {
            if (reader == null) return;
            reader.Close();
            reader.Dispose();
        }

        private string _ErzeugeKopfZeile(IDataReader reader)
        {
            IList<string> spalten = new List<string>();
            for (int i = 0; i < reader.FieldCount; i++)
            {
                spalten.Add(reader.GetName(i));
            }
            // Header names are joined with the current separator and are never quoted.
            return string.Join(_Separator, spalten);
        }

        private void _LeseUndSchreibeDaten(IDataReader reader)
        {
            while (reader.Read())
            {
                _ErzeugeZeileUndSchreibeInDatei(reader);
            }
        }

        private void _ErzeugeZeileUndSchreibeInDatei(IDataReader reader)
        {
            IList<string> werte = new List<string>();
            for (int i = 0; i < reader.FieldCount; i++)
            {
                _TrageWerteEin(reader, i, werte);
            }
            _SchreibeZeileInDatei(werte);            
        }

        private void _TrageWerteEin(IDataReader reader, int spaltenNr, IList<string> spaltenWerte)
        {
            Type typ = reader.GetFieldType(spaltenNr);
            object inhalt = reader.GetValue(spaltenNr);
            if(inhalt == null)
            {
                spaltenWerte.Add(typ == typeof(string) ? "\"\"" : string.Empty);
                return;
            }

            // For a database NULL, ToString gives an empty string, so a string column becomes a
            // pair of quotes (or nothing in pipe mode) and other types an empty field.
            string inhaltAlsString = inhalt.ToString().Trim();
            if (typ == typeof (string))
            {
                spaltenWerte.Add(_Anfuehrungszeichen + inhaltAlsString.Trim() + _Anfuehrungszeichen);
                return;
            }
            if (typ == typeof (decimal) && inhalt is decimal && _DecimalOhneTausendeTrennzeichenFormatieren)
            {
                // "F" with en-US gives two decimals, a dot and no grouping, e.g. 1234.5 becomes
                // "1234.50".
                spaltenWerte.Add(((decimal) inhalt).ToString("F", new CultureInfo("en-US")));
                return;
            }
            spaltenWerte.Add(inhaltAlsString);
        }

        private void _SchreibeZeileInDatei(IEnumerable<string> werte)
        {
            string zeile = string.Join(_Separator, werte);
            _StreamWriter.SchreibeZeile(zeile);
        }
    }
}

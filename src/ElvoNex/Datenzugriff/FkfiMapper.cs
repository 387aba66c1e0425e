/*
 * Maps rows of the fkfi table, keyed by fkfi_mandant and fkfi_key_fili, to Fkfi objects and back.
 * It adds one extra query that enriches those rows with fili_fili from fili and mans_hauswaer from
 * mans. HoleDateinamenInformationen runs that joined statement. _AktualisiereDatenobjektAus reads
 * the two joined columns into an object that ErzeugeDatenObjektAus built from the fkfi columns.
 * The remaining statements cover select, insert, update and delete by key, with parameters bound
 * by name from the two arrays below.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using GlobaleDefinitionen;

#endregion

namespace ElvoNex.Datenzugriff
{
    public class FkfiMapper : DatenMapper<Fkfi>, IFkfiMapper
    {
        #region Eigene Variablen

        /// <summary>
        /// Holds the joined select text; it is filled in _DefiniereZusaetzlicheSqlStatements and
        /// stays null until that method has run.
        /// </summary>
        private string _SqlSelectDateinamenInformationen;

        #endregion

        #region Eigene Methoden

        #region HoleDateinamenInformationen

        /// <summary>
        /// Runs the joined statement for serverParameter and returns the resulting Fkfi objects.
        /// </summary>
        public IList<Fkfi> HoleDateinamenInformationen(ServerParameter serverParameter)
        {
            IList<Fkfi> result = _FuehreSqlStatementAus(serverParameter, _SqlSelectDateinamenInformationen);

            // A null result from _FuehreSqlStatementAus becomes an empty list, so callers can
            // iterate without a null check.
            return result ?? new List<Fkfi>();
        }

        #endregion

        #endregion

        #region Geerbte Methoden

        #region _DefiniereZusaetzlicheSqlStatements

        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            #region SqlSelectDateinamenInformationen

            // Both joins are LEFT JOINs, so an fkfi row without a matching fili or mans row is
            // still returned, with NULL in fili_fili or mans_hauswaer; mans is joined on the
            // mandant alone.
            _SqlSelectDateinamenInformationen = @"
SELECT fkfi.*, fili_fili, mans_hauswaer
  FROM dbo.fkfi 
  LEFT JOIN dbo.fili 
         ON fili_mandant = fkfi_mandant
        AND fili_key_fili = fkfi_key_fili
  LEFT JOIN dbo.mans
         ON mans_mandant = fkfi_mandant
      WHERE fkfi_mandant = @Mandant
";

            #endregion
        }

        #endregion

        #region _AktualisiereDatenobjektAus

        protected override Fkfi _AktualisiereDatenobjektAus(IDataRecord datensatz, Fkfi element)
        {
            // These two columns exist only in the joined statement; fili_fili is read as decimal
            // and mans_hauswaer as string.
            element.fili_fili = _ErmittleWert<decimal>(datensatz, "fili_fili");
            element.mans_hauswaer = _ErmittleWert<string>(datensatz, "mans_hauswaer");
            return element;
        }

        #endregion

        #region _DefiniereGenerierteSqlStatements

        protected override void _DefiniereGenerierteSqlStatements()
        {
            #region SqlSelectAlle

            _SqlSelectAlle = "SELECT * FROM dbo.fkfi WHERE fkfi_mandant = @Mandant";

            #endregion

            #region SqlSelectEinen

            // Unlike _SqlSelectAlle, this and the following statements name fkfi without the dbo.
            // prefix, so SQL Server resolves the table through the default schema of the
            // connecting user.
            _SqlSelectEinen = "SELECT * FROM fkfi WHERE fkfi_mandant = @FkfiMandant " +
                              "  AND fkfi_key_fili = @FkfiKeyFili";

            #endregion

            #region SqlDelete

            _SqlDelete = "DELETE FROM fkfi WHERE fkfi_mandant = @FkfiMandant " +
                         "  AND fkfi_key_fili = @FkfiKeyFili";

            #endregion

            #region SqlUpdate

            // The two key columns stay in the WHERE, so only mandantennr, kostenstelle, konto,
            // editor and editdat can change through an update.
            _SqlUpdate = " UPDATE fkfi " +
                         "   SET fkfi_mandantennr = @FkfiMandantennr, " +
                         "       fkfi_kostenstelle = @FkfiKostenstelle, " +
                         "       fkfi_konto = @FkfiKonto, " +
                         "       fkfi_editor = @FkfiEditor, " +
                         "       fkfi_editdat = @FkfiEditdat" +
                         " WHERE fkfi_mandant = @FkfiMandant " +
                         "  AND fkfi_key_fili = @FkfiKeyFili";

            #endregion

            #region SqlInsert

            _SqlInsert = "INSERT fkfi (fkfi_mandant, fkfi_key_fili, fkfi_mandantennr, fkfi_kostenstelle, " +
                         "  fkfi_konto, fkfi_editor, fkfi_editdat) VALUES (@FkfiMandant, @FkfiKeyFili, @FkfiMandantennr, @FkfiKostenstelle, " +
                         "  @FkfiKonto, @FkfiEditor, @FkfiEditdat)";

            #endregion

            #region SqlDeleteFuerFilter

            // Deletes all fkfi rows for @Mandant regardless of fkfi_key_fili.
            _SqlDeleteFuerFilter = "DELETE FROM fkfi WHERE fkfi_mandant = @Mandant";

            #endregion
        }

        #endregion

        #region _PruefeSchluesselFelder

        protected override void _PruefeSchluesselFelder(Fkfi element)
        {
            // Only fkfi_mandant is checked; fkfi_key_fili may be 0, while a mandant of 0 throws an
            // ArgumentException without a message.
            if (element.fkfi_mandant <= 0)
            {
                throw new ArgumentException();
            }
        }

        #endregion

        #region ErstelleDatenObjektAus

        public override Fkfi ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // Reads only the fkfi columns; fili_fili and mans_hauswaer keep their defaults here
            // and can be filled afterwards by _AktualisiereDatenobjektAus.
            return new Fkfi
                             {
                                 fkfi_mandant = _ErmittleWert<byte>(datensatz, "fkfi_mandant"),
                                 fkfi_key_fili = _ErmittleWert<int>(datensatz, "fkfi_key_fili"),
                                 fkfi_mandantennr = _ErmittleWert<int>(datensatz, "fkfi_mandantennr"),
                                 fkfi_kostenstelle = _ErmittleWert<int>(datensatz, "fkfi_kostenstelle"),
                                 fkfi_konto = _ErmittleWert<int>(datensatz, "fkfi_konto"),
                                 fkfi_editor = _ErmittleWert<short>(datensatz, "fkfi_editor"),
                                 fkfi_editdat = _ErmittleWert<DateTime>(datensatz, "fkfi_editdat"),
                                 Status = ElementStatus.Unveraendert
                             };
        }

        #endregion

        #region _ErstelleParameterListeFuerSpeicherung

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Fkfi element)
        {
            // Seven values named as in _SqlInsert and _SqlUpdate; the joined fields are not
            // stored.
            return new[]
                             {
                                 Abfragen.ErzeugeParameter("@FkfiMandant", element.fkfi_mandant),
                                 Abfragen.ErzeugeParameter("@FkfiKeyFili", element.fkfi_key_fili),
                                 Abfragen.ErzeugeParameter("@FkfiMandantennr", element.fkfi_mandantennr),
                                 Abfragen.ErzeugeParameter("@FkfiKostenstelle", element.fkfi_kostenstelle),
                                 Abfragen.ErzeugeParameter("@FkfiKonto", element.fkfi_konto),
                                 Abfragen.ErzeugeParameter("@FkfiEditor", element.fkfi_editor),
                                 Abfragen.ErzeugeParameter("@FkfiEditdat", element.fkfi_editdat)
                             };
        }

        #endregion

        #region _ErstelleParameterListeFuerLoeschung

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Fkfi element)
        {
            // The two key values named in the WHERE clauses of _SqlDelete and _SqlSelectEinen.
            return new[]
                             {
                                 Abfragen.ErzeugeParameter("@FkfiMandant", element.fkfi_mandant),
                                 Abfragen.ErzeugeParameter("@FkfiKeyFili", element.fkfi_key_fili)
                             };
        }

        #endregion

        #region _SetzeAktuelleFehlermeldungenFuer

        protected override void _SetzeAktuelleFehlermeldungenFuer(Fkfi element)
        {
            // Replaces any earlier messages with FkfiPruefung's result for this element.
            AktuelleFehlermeldungen = new FkfiPruefung().Pruefe(element);
        }

        #endregion

        #endregion
    }
}

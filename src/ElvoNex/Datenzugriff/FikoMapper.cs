/*
 * Maps rows of dbo.fiko to Fiko objects and back, where a row is identified by six columns
 * together: mandant, posart, mwstkz, mwst_land, mwst_prozent and bezeichnung. The base DatenMapper
 * runs the statements defined here and binds parameters by name from the arrays built below. The
 * six-value deletion list matches the WHERE clauses of the delete and single-row select. Only
 * schluessel, konto, editor and editdat can change through an update, while every other column is
 * fixed once inserted. Rows read back are flagged unchanged, and FikoPruefung produces the
 * validation messages.
 */
#region

using System;
using System.Data;
using GlobaleDefinitionen;

#endregion

namespace ElvoNex.Datenzugriff
{
    public class FikoMapper : DatenMapper<Fiko>, IFikoMapper
    {
        #region Geerbte Methoden

        #region _DefiniereZusaetzlicheSqlStatements

        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
			#region SqlSelectKurzliste

			// Returns just fiko_mandant, one repeated value per stored row, so a result of n rows
			// means n fiko rows exist for that mandant.
			_SqlSelectKurzliste = "SELECT fiko_mandant FROM dbo.fiko WHERE fiko_mandant = @Mandant";

			#endregion
		}

		#endregion

		#region _DefiniereGenerierteSqlStatements

		protected override void _DefiniereGenerierteSqlStatements()
        {
            #region SqlSelectAlle

            _SqlSelectAlle = "SELECT * FROM dbo.fiko WHERE fiko_mandant = @Mandant";

            #endregion

            #region SqlSelectEinen

            _SqlSelectEinen = "SELECT * FROM dbo.fiko " +
                              "WHERE fiko_mandant = @FikoMandant " +
                              "  AND fiko_posart = @FikoPosart " +
                              "  AND fiko_mwstkz = @FikoMwstkz " +
                              "  AND fiko_mwst_land = @FikoMwstLand " +
                              "  AND fiko_mwst_prozent = @FikoMwstProzent " +
                              "  AND fiko_bezeichnung = @FikoBezeichnung";

            #endregion

            #region SqlDelete

            _SqlDelete = "DELETE FROM dbo.fiko " +
                         "WHERE fiko_mandant = @FikoMandant " +
                         "  AND fiko_posart = @FikoPosart " +
                         "  AND fiko_mwstkz = @FikoMwstkz " +
                         "  AND fiko_mwst_land = @FikoMwstLand " +
                         "  AND fiko_mwst_prozent = @FikoMwstProzent " +
                         "  AND fiko_bezeichnung = @FikoBezeichnung";

            #endregion

            #region SqlUpdate

            // Only schluessel, konto, editor and editdat are set; the six key columns stay in the
            // WHERE. Changing fiko_mwst_prozent from 7 to 19 on an element and saving therefore
            // looks for a row with 19 and leaves the one with 7 unchanged.
            _SqlUpdate = " UPDATE dbo.fiko " +
                         "   SET fiko_schluessel = @FikoSchluessel, " +
                         "       fiko_konto = @FikoKonto, " +
                         "       fiko_editor = @FikoEditor, " +
                         "       fiko_editdat = @FikoEditdat" +
                         " WHERE fiko_mandant = @FikoMandant " +
                         "  AND fiko_posart = @FikoPosart " +
                         "  AND fiko_mwstkz = @FikoMwstkz " +
                         "  AND fiko_mwst_land = @FikoMwstLand " +
                         "  AND fiko_mwst_prozent = @FikoMwstProzent " +
                         "  AND fiko_bezeichnung = @FikoBezeichnung";

            #endregion

            #region SqlInsert

            // Writes all ten columns, including fiko_schluessel, matching the ten parameters of
            // _ErstelleParameterListeFuerSpeicherung name for name.
            _SqlInsert = "INSERT dbo.fiko (fiko_mandant, fiko_posart, fiko_mwstkz, fiko_mwst_land, " +
                         "  fiko_mwst_prozent, fiko_bezeichnung, fiko_schluessel, fiko_konto, " +
                         "  fiko_editor, fiko_editdat) VALUES (@FikoMandant, @FikoPosart, @FikoMwstkz, @FikoMwstLand, " +
                         "  @FikoMwstProzent, @FikoBezeichnung, @FikoSchluessel, @FikoKonto, " +
                         "  @FikoEditor, @FikoEditdat)";

            #endregion

            #region SqlDeleteFuerFilter

            // Removes every fiko row of the given @Mandant, whatever the other five key columns
            // hold.
            _SqlDeleteFuerFilter = "DELETE FROM dbo.fiko WHERE fiko_mandant = @Mandant";

            #endregion
        }

		#endregion

		#region _PruefeSchluesselFelder

		protected override void _PruefeSchluesselFelder(Fiko element)
		{
			// Checks three of the six key columns. fiko_mandant must be above zero, and
			// fiko_mwst_land and fiko_bezeichnung must contain a non-blank character, so null, ""
			// or "  " throws. The numeric key fields posart, mwstkz and mwst_prozent may be zero.
			if (element.fiko_mandant <= 0 || 
				string.IsNullOrWhiteSpace(element.fiko_mwst_land) ||
				string.IsNullOrWhiteSpace(element.fiko_bezeichnung))
			{
				throw new ArgumentException();
			}
		}

		#endregion

		#region ErstelleDatenObjektAus

		public override Fiko ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // fiko_schluessel is read as int?, the only nullable type requested here, while all
            // other values are read as plain types; the object is marked Unveraendert since it
            // equals the stored row.
            return new Fiko
                             {
                                 fiko_mandant = _ErmittleWert<byte>(datensatz, "fiko_mandant"),
                                 fiko_posart = _ErmittleWert<int>(datensatz, "fiko_posart"),
                                 fiko_mwstkz = _ErmittleWert<int>(datensatz, "fiko_mwstkz"),
                                 fiko_mwst_land = _ErmittleWert<string>(datensatz, "fiko_mwst_land"),
                                 fiko_mwst_prozent = _ErmittleWert<decimal>(datensatz, "fiko_mwst_prozent"),
                                 fiko_bezeichnung = _ErmittleWert<string>(datensatz, "fiko_bezeichnung"),
                                 fiko_schluessel = _ErmittleWert<int?>(datensatz, "fiko_schluessel"),
                                 fiko_konto = _ErmittleWert<string>(datensatz, "fiko_konto"),
                                 fiko_editor = _ErmittleWert<short>(datensatz, "fiko_editor"),
                                 fiko_editdat = _ErmittleWert<DateTime>(datensatz, "fiko_editdat"),
                                 Status = ElementStatus.Unveraendert
                             };
        }

        #endregion

        #region _ErstelleParameterListeFuerSpeicherung

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Fiko element)
        {
            // Carries every column by the @ names used in _SqlInsert and _SqlUpdate, so both
            // statements find all their placeholders here.
            return new[]
                             {
                                 Abfragen.ErzeugeParameter("@FikoMandant", element.fiko_mandant),
                                 Abfragen.ErzeugeParameter("@FikoPosart", element.fiko_posart),
                                 Abfragen.ErzeugeParameter("@FikoMwstkz", element.fiko_mwstkz),
                                 Abfragen.ErzeugeParameter("@FikoMwstLand", element.fiko_mwst_land),
                                 Abfragen.ErzeugeParameter("@FikoMwstProzent", element.fiko_mwst_prozent),
                                 Abfragen.ErzeugeParameter("@FikoBezeichnung", element.fiko_bezeichnung),
                                 Abfragen.ErzeugeParameter("@FikoSchluessel", element.fiko_schluessel),
                                 Abfragen.ErzeugeParameter("@FikoKonto", element.fiko_konto),
                                 Abfragen.ErzeugeParameter("@FikoEditor", element.fiko_editor),
                                 Abfragen.ErzeugeParameter("@FikoEditdat", element.fiko_editdat)
                             };
        }

        #endregion

        #region _ErstelleParameterListeFuerLoeschung

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Fiko element)
        {
            // Exactly the six key values that the WHERE clauses of _SqlDelete and _SqlSelectEinen
            // name; dropping one leaves its placeholder unbound.
            return new[]
                             {
                                 Abfragen.ErzeugeParameter("@FikoMandant", element.fiko_mandant),
                                 Abfragen.ErzeugeParameter("@FikoPosart", element.fiko_posart),
                                 Abfragen.ErzeugeParameter("@FikoMwstkz", element.fiko_mwstkz),
                                 Abfragen.ErzeugeParameter("@FikoMwstLand", element.fiko_mwst_land),
                                 Abfragen.ErzeugeParameter("@FikoMwstProzent", element.fiko_mwst_prozent),
                                 Abfragen.ErzeugeParameter("@FikoBezeichnung", element.fiko_bezeichnung)
                             };
        }

        #endregion

        #region _SetzeAktuelleFehlermeldungenFuer

        protected override void _SetzeAktuelleFehlermeldungenFuer(Fiko element)
        {
            // Overwrites the message list with FikoPruefung's result for this element, so earlier
            // messages are discarded.
            AktuelleFehlermeldungen = new FikoPruefung().Pruefe(element);
        }

        #endregion

        #endregion
    }
}

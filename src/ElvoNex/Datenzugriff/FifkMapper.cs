/*
 * Maps rows of dbo.fifk to Fifk objects and back, identifying each row by three columns together:
 * fifk_mandant, fifk_key_fili and fifk_kasse. The inherited DatenMapper takes its SQL text from
 * the fields filled in the two definition methods. It binds the parameter arrays built here by
 * name, so every @ name in a statement must appear in the array that goes with it. Rows read back
 * are flagged unchanged. _PruefeSchluesselFelder and FifkPruefung supply the key check and the
 * validation messages.
 */
#region

using System;
using System.Data;
using GlobaleDefinitionen;

#endregion

namespace ElvoNex.Datenzugriff
{
    public class FifkMapper : DatenMapper<Fifk>, IFifkMapper
    {
        #region Geerbte Methoden

        #region _DefiniereZusaetzlicheSqlStatements

        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            #region SqlUpdate

			// This assigns the same _SqlUpdate field as _DefiniereGenerierteSqlStatements, whose
			// version also writes fifk_anlagedatum; whichever of the two methods runs later
			// decides which text is used, and this one leaves the creation date untouched.
			_SqlUpdate = " UPDATE dbo.fifk " +
			             "   SET fifk_konto = @FifkKonto, " +
			             "       fifk_kostenstelle = @FifkKostenstelle, " +
			             "       fifk_editor = @FifkEditor, " +
			             "       fifk_editdat = @FifkEditdat" +
			             " WHERE fifk_mandant = @FifkMandant " +
			             "  AND fifk_key_fili = @FifkKeyFili " +
			             "  AND fifk_kasse = @FifkKasse";

            #endregion

			#region SqlSelectKurzliste

			// Selects only the fifk_mandant column, so each result row just repeats the requested
			// mandant; a mandant with three fifk rows yields three identical values.
			_SqlSelectKurzliste = "SELECT fifk_mandant FROM dbo.fifk " +
			                      "WHERE fifk_mandant = @Mandant";

			#endregion
		}

        #endregion

        #region _DefiniereGenerierteSqlStatements

        protected override void _DefiniereGenerierteSqlStatements()
        {
            #region SqlSelectAlle

            _SqlSelectAlle = "SELECT * FROM dbo.fifk WHERE fifk_mandant = @Mandant";

            #endregion

            #region SqlSelectEinen

            _SqlSelectEinen = "SELECT * FROM dbo.fifk " +
                              "WHERE fifk_mandant = @FifkMandant " +
                              "  AND fifk_key_fili = @FifkKeyFili " +
                              "  AND fifk_kasse = @FifkKasse";

            #endregion

            #region SqlDelete

            _SqlDelete = "DELETE FROM dbo.fifk " +
                         "WHERE fifk_mandant = @FifkMandant " +
                         "  AND fifk_key_fili = @FifkKeyFili " +
                         "  AND fifk_kasse = @FifkKasse";

            #endregion

            #region SqlUpdate

            // Key columns appear only in the WHERE clause, so changing fifk_kasse or fifk_key_fili
            // on an element makes the update look for a row under the new key rather than moving
            // the old one.
            _SqlUpdate = " UPDATE dbo.fifk " +
                         "   SET fifk_konto = @FifkKonto, " +
                         "       fifk_kostenstelle = @FifkKostenstelle, " +
                         "       fifk_editor = @FifkEditor, " +
                         "       fifk_editdat = @FifkEditdat, " +
                         "       fifk_anlagedatum = @FifkAnlagedatum" +
                         " WHERE fifk_mandant = @FifkMandant " +
                         "  AND fifk_key_fili = @FifkKeyFili " +
                         "  AND fifk_kasse = @FifkKasse";

            #endregion

            #region SqlInsert

            // Lists all eight columns, matching the eight parameters of
            // _ErstelleParameterListeFuerSpeicherung; a column added here needs a parameter of the
            // same name there.
            _SqlInsert = "INSERT dbo.fifk (fifk_mandant, fifk_key_fili, fifk_kasse, fifk_konto, " +
                         "  fifk_kostenstelle, fifk_editor, fifk_editdat, fifk_anlagedatum) VALUES (@FifkMandant, @FifkKeyFili, @FifkKasse, @FifkKonto, " +
                         "  @FifkKostenstelle, @FifkEditor, @FifkEditdat, @FifkAnlagedatum)";

            #endregion

            #region SqlDeleteFuerFilter

            _SqlDeleteFuerFilter = "DELETE FROM dbo.fifk WHERE fifk_mandant = @Mandant";

			#endregion
        }

        #endregion

		#region _PruefeSchluesselFelder

		protected override void _PruefeSchluesselFelder(Fifk element)
		{
			// Only mandant and kasse are tested; a value of 0 or below in either, for example
			// fifk_kasse = 0, throws an ArgumentException without a message.
			if (element.fifk_mandant <= 0 || element.fifk_kasse <= 0)
			{
				throw new ArgumentException();
			}
		}

		#endregion

		#region ErstelleDatenObjektAus

		public override Fifk ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // Each column is read by name as the type its property takes (byte for mandant and
            // kasse, short for the editor), and the object is flagged Unveraendert because it
            // equals the stored row.
            return new Fifk
                             {
                                 fifk_mandant = _ErmittleWert<byte>(datensatz, "fifk_mandant"),
                                 fifk_key_fili = _ErmittleWert<int>(datensatz, "fifk_key_fili"),
                                 fifk_kasse = _ErmittleWert<byte>(datensatz, "fifk_kasse"),
                                 fifk_konto = _ErmittleWert<string>(datensatz, "fifk_konto"),
                                 fifk_kostenstelle = _ErmittleWert<string>(datensatz, "fifk_kostenstelle"),
                                 fifk_editor = _ErmittleWert<short>(datensatz, "fifk_editor"),
                                 fifk_editdat = _ErmittleWert<DateTime>(datensatz, "fifk_editdat"),
                                 fifk_anlagedatum = _ErmittleWert<DateTime>(datensatz, "fifk_anlagedatum"),
                                 Status = ElementStatus.Unveraendert
                             };
        }

        #endregion

        #region _ErstelleParameterListeFuerSpeicherung

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Fifk element)
        {
            // Supplies all eight columns by the @ names used in _SqlInsert and _SqlUpdate, so a
            // renamed placeholder there must be renamed here too.
            return new[]
                             {
                                 Abfragen.ErzeugeParameter("@FifkMandant", element.fifk_mandant),
                                 Abfragen.ErzeugeParameter("@FifkKeyFili", element.fifk_key_fili),
                                 Abfragen.ErzeugeParameter("@FifkKasse", element.fifk_kasse),
                                 Abfragen.ErzeugeParameter("@FifkKonto", element.fifk_konto),
                                 Abfragen.ErzeugeParameter("@FifkKostenstelle", element.fifk_kostenstelle),
                                 Abfragen.ErzeugeParameter("@FifkEditor", element.fifk_editor),
                                 Abfragen.ErzeugeParameter("@FifkEditdat", element.fifk_editdat),
                                 Abfragen.ErzeugeParameter("@FifkAnlagedatum", element.fifk_anlagedatum)
                             };
        }

        #endregion

        #region _ErstelleParameterListeFuerLoeschung

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Fifk element)
        {
            // Only the three key values, exactly the placeholders in the WHERE clauses of
            // _SqlDelete and _SqlSelectEinen.
            return new[]
                             {
                                 Abfragen.ErzeugeParameter("@FifkMandant", element.fifk_mandant),
                                 Abfragen.ErzeugeParameter("@FifkKeyFili", element.fifk_key_fili),
                                 Abfragen.ErzeugeParameter("@FifkKasse", element.fifk_kasse)
                             };
        }

        #endregion

        #region _SetzeAktuelleFehlermeldungenFuer

        protected override void _SetzeAktuelleFehlermeldungenFuer(Fifk element)
        {
            // Replaces the message list with a fresh FifkPruefung result instead of adding to it,
            // so messages from an earlier element do not carry over.
            AktuelleFehlermeldungen = new FifkPruefung().Pruefe(element);
        }

        #endregion

        #endregion
    }
}

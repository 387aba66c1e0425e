/*
 * Maps rows of dbo.exli to Exli objects for the DatenMapper base; a row is identified by
 * exli_key_exli together with exli_mandant. Reading all rows and deleting by filter are both
 * limited to one mandant through a @Mandant parameter. Single-row select, update and delete bind
 * @ExliKeyExli and @ExliMandant from the element. One parameter array serves both update and
 * insert, so it carries all eleven columns, the key fields included.
 */
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public class ExliMapper : DatenMapper<Exli>, IExliMapper
    {
        #region SqlStatements

        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            _SqlSelectKurzliste =
                @"SELECT exli_mandant FROM dbo.exli WHERE exli_mandant = @Mandant";
        }

        protected override void _DefiniereGenerierteSqlStatements()
        {
            // This statement and the filter delete use @Mandant rather than the @Exli-prefixed
            // names, so neither is fed by the element parameter lists below.
            _SqlSelectAlle =
                @"SELECT * FROM dbo.exli WHERE exli_mandant = @Mandant";
            _SqlSelectEinen =
                @"SELECT * FROM dbo.exli WHERE exli_key_exli = @ExliKeyExli   AND exli_mandant = @ExliMandant";
            _SqlDelete =
                @"DELETE FROM dbo.exli WHERE exli_key_exli = @ExliKeyExli   AND exli_mandant = @ExliMandant";

            // Update changes the nine non-key columns. The two key columns appear only in the
            // WHERE clause, so an update cannot change a row's key.
            _SqlUpdate =
                @" UPDATE dbo.exli    SET exli_empfaenger = @ExliEmpfaenger,        exli_exporttyp = @ExliExporttyp,        exli_exportgruppe = @ExliExportgruppe,        exli_aktiv = @ExliAktiv,        exli_tage_vervollstaendigen = @ExliTageVervollstaendigen,        exli_frequenz = @ExliFrequenz,        exli_uhrzeit = @ExliUhrzeit,        exli_zeitraum = @ExliZeitraum,        exli_tag = @ExliTag WHERE exli_key_exli = @ExliKeyExli   AND exli_mandant = @ExliMandant";

            _SqlInsert =
                @"INSERT dbo.exli (exli_key_exli, exli_mandant, exli_empfaenger, exli_exporttyp,   exli_exportgruppe, exli_aktiv, exli_tage_vervollstaendigen, exli_frequenz,   exli_uhrzeit, exli_zeitraum, exli_tag) VALUES (@ExliKeyExli, @ExliMandant, @ExliEmpfaenger, @ExliExporttyp,   @ExliExportgruppe, @ExliAktiv, @ExliTageVervollstaendigen, @ExliFrequenz,   @ExliUhrzeit, @ExliZeitraum, @ExliTag)";

            _SqlDeleteFuerFilter = @"DELETE FROM dbo.exli WHERE exli_mandant = @Mandant";
        }

        #endregion SqlStatements

        #region Methodengerüste

        protected override void _PruefeSchluesselFelder(Exli element)
        {
            // exli_mandant is a byte, so this check rejects exactly the value 0. exli_key_exli is
            // not checked here.
            if (element.exli_mandant <= 0)
            {
                throw new System.ArgumentException();
            }
        }

        public override Exli ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // Each column is read with the CLR type of its property: for example, exli_mandant as
            // byte, exli_zeitraum as short and exli_uhrzeit as DateTime. The new object is marked
            // Unveraendert.
            return new Exli
            {
                exli_key_exli = _ErmittleWert<int>(datensatz, "exli_key_exli"),
                exli_mandant = _ErmittleWert<byte>(datensatz, "exli_mandant"),
                exli_empfaenger = _ErmittleWert<string>(datensatz, "exli_empfaenger"),
                exli_exporttyp = _ErmittleWert<string>(datensatz, "exli_exporttyp"),
                exli_exportgruppe = _ErmittleWert<string>(datensatz, "exli_exportgruppe"),
                exli_aktiv = _ErmittleWert<bool>(datensatz, "exli_aktiv"),
                exli_tage_vervollstaendigen = _ErmittleWert<bool>(datensatz, "exli_tage_vervollstaendigen"),
                exli_frequenz = _ErmittleWert<byte>(datensatz, "exli_frequenz"),
                exli_uhrzeit = _ErmittleWert<System.DateTime>(datensatz, "exli_uhrzeit"),
                exli_zeitraum = _ErmittleWert<short>(datensatz, "exli_zeitraum"),
                exli_tag = _ErmittleWert<byte>(datensatz, "exli_tag"),
                Status = ElementStatus.Unveraendert
            };
        }

        #endregion Methodengerüste

        #region Speichermethoden

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Exli element)
        {
            // One array serves both insert and update, and every @Exli name used in either
            // statement appears here. Adding a column therefore means extending both statements
            // and this list.
            return new[]
            {
                Abfragen.ErzeugeParameter("@ExliKeyExli", element.exli_key_exli),
                Abfragen.ErzeugeParameter("@ExliMandant", element.exli_mandant),
                Abfragen.ErzeugeParameter("@ExliEmpfaenger", element.exli_empfaenger),
                Abfragen.ErzeugeParameter("@ExliExporttyp", element.exli_exporttyp),
                Abfragen.ErzeugeParameter("@ExliExportgruppe", element.exli_exportgruppe),
                Abfragen.ErzeugeParameter("@ExliAktiv", element.exli_aktiv),
                Abfragen.ErzeugeParameter("@ExliTageVervollstaendigen", element.exli_tage_vervollstaendigen),
                Abfragen.ErzeugeParameter("@ExliFrequenz", element.exli_frequenz),
                Abfragen.ErzeugeParameter("@ExliUhrzeit", element.exli_uhrzeit),
                Abfragen.ErzeugeParameter("@ExliZeitraum", element.exli_zeitraum),
                Abfragen.ErzeugeParameter("@ExliTag", element.exli_tag)
            };
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Exli element)
        {
            // Only the two key values are needed, matching the WHERE clause of the single-row
            // delete.
            return new[]
            {
                Abfragen.ErzeugeParameter("@ExliKeyExli", element.exli_key_exli),
                Abfragen.ErzeugeParameter("@ExliMandant", element.exli_mandant)
            };
        }

        protected override void _SetzeAktuelleFehlermeldungenFuer(Exli element)
        {
            // The validation result replaces any earlier messages instead of being added to them.
            AktuelleFehlermeldungen = new ExliPruefung().Pruefe(element);
        }

        #endregion Speichermethoden
    }
}

/*
 * Reads and writes rows of dbo.exzl for the generic DatenMapper base class, supplying SQL texts, a
 * key check, record-to-object conversion, parameter arrays and validation through ExzlPruefung. A
 * row is identified by mandant, lieferant and exportgruppe. The update changes only exzl_aktiv,
 * exzl_startdatum and exzl_enddatum, and it finds its row through the key values the element
 * currently holds.
 */
using System;
using System.Data;

using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    ///   Mapper und Datenzugriffsklasse für das Datenobjekt <see cref="Exzl"/>.
    /// </summary>
    public class ExzlMapper : DatenMapper<Exzl>, IExzlMapper
    {
        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            _SqlSelectKurzliste = @"SELECT exzl_mandant FROM dbo.exzl WHERE exzl_mandant = @Mandant";
        }

        protected override void _DefiniereGenerierteSqlStatements()
        {
            _SqlSelectAlle =
                @"SELECT * FROM dbo.exzl WHERE exzl_mandant = @Mandant";

            _SqlSelectEinen =
                @"SELECT * FROM dbo.exzl WHERE exzl_mandant = @ExzlMandant   AND exzl_lieferant = @ExzlLieferant   AND exzl_exportgruppe = @ExzlExportgruppe";

            _SqlDelete =
                @"DELETE FROM dbo.exzl WHERE exzl_mandant = @ExzlMandant   AND exzl_lieferant = @ExzlLieferant   AND exzl_exportgruppe = @ExzlExportgruppe";

            // The key columns appear only in the WHERE clause, so the parameter array from
            // _ErstelleParameterListeFuerSpeicherung fills both the SET values and the key
            // placeholders.
            _SqlUpdate =
                @" UPDATE dbo.exzl    SET exzl_aktiv = @ExzlAktiv,        exzl_startdatum = @ExzlStartdatum,        exzl_enddatum = @ExzlEnddatum WHERE exzl_mandant = @ExzlMandant   AND exzl_lieferant = @ExzlLieferant   AND exzl_exportgruppe = @ExzlExportgruppe";

            _SqlInsert =
                @"INSERT dbo.exzl (exzl_mandant, exzl_lieferant, exzl_exportgruppe, exzl_aktiv,   exzl_startdatum, exzl_enddatum) VALUES (@ExzlMandant, @ExzlLieferant, @ExzlExportgruppe, @ExzlAktiv,   @ExzlStartdatum, @ExzlEnddatum)";

            // Deletes all exzl rows of the mandant in one statement.
            _SqlDeleteFuerFilter = "DELETE FROM dbo.exzl WHERE exzl_mandant = @Mandant";
        }

        protected override void _PruefeSchluesselFelder(Exzl element)
        {
            // All three key parts must be set. A mandant of zero, or a lieferant or exportgruppe
            // that is null, empty or only whitespace such as " ", throws an ArgumentException
            // without a message.
            if (element.exzl_mandant <= 0
                || string.IsNullOrWhiteSpace(element.exzl_lieferant)
                || string.IsNullOrWhiteSpace(element.exzl_exportgruppe))
            {
                throw new ArgumentException();
            }
        }

        public override Exzl ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // Reads each column by name and marks the result ImServerGespeichert, because the
            // object mirrors a stored row.
            return new Exzl
            {
                exzl_mandant = _ErmittleWert<byte>(datensatz, "exzl_mandant"),
                exzl_lieferant = _ErmittleWert<string>(datensatz, "exzl_lieferant"),
                exzl_exportgruppe = _ErmittleWert<string>(datensatz, "exzl_exportgruppe"),
                exzl_aktiv = _ErmittleWert<bool>(datensatz, "exzl_aktiv"),
                exzl_startdatum = _ErmittleWert<System.DateTime>(datensatz, "exzl_startdatum"),
                exzl_enddatum = _ErmittleWert<System.DateTime>(datensatz, "exzl_enddatum"),
                Status = ElementStatus.ImServerGespeichert
            };
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Exzl element)
        {
            return new[]
            {
                Abfragen.ErzeugeParameter("@ExzlMandant", element.exzl_mandant),
                Abfragen.ErzeugeParameter("@ExzlLieferant", element.exzl_lieferant),
                Abfragen.ErzeugeParameter("@ExzlExportgruppe", element.exzl_exportgruppe),
                Abfragen.ErzeugeParameter("@ExzlAktiv", element.exzl_aktiv),
                Abfragen.ErzeugeParameter("@ExzlStartdatum", element.exzl_startdatum),
                Abfragen.ErzeugeParameter("@ExzlEnddatum", element.exzl_enddatum)
            };
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Exzl element)
        {
            // Only the three key fields are supplied, matching the placeholders of _SqlDelete.
            return new[]
            {
                Abfragen.ErzeugeParameter("@ExzlMandant", element.exzl_mandant),
                Abfragen.ErzeugeParameter("@ExzlLieferant", element.exzl_lieferant),
                Abfragen.ErzeugeParameter("@ExzlExportgruppe", element.exzl_exportgruppe)
            };
        }

        protected override void _SetzeAktuelleFehlermeldungenFuer(Exzl element)
        {
            // Replaces the previous messages with the result of a fresh ExzlPruefung check for
            // this element.
            AktuelleFehlermeldungen =
                new ExzlPruefung().Pruefe(element);
        }
    }
}

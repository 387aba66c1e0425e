/*
 * Reads the export log rows of one client and inserts new ones. Both statements are bound to
 * @Mandant, which DatenMapper adds from the ServerParameter, so the parameter list here does not
 * carry it. Reading goes through _ErmittleWert column by column, and writing goes through
 * Speichere with the parameters built below.
 */
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Mapper of the export log rows of the caller's client.
    /// </summary>
    public class ExloMapper : DatenMapper<Exlo>
    {
        protected override void _DefiniereGenerierteSqlStatements()
        {
            _SqlSelectAlle = @"SELECT * FROM dbo.exlo WHERE exlo_mandant = @Mandant";
            // Only select and insert are set here; a row with status Neu is written by this
            // insert.
            _SqlInsert = @"INSERT INTO dbo.exlo (exlo_mandant, exlo_exporttyp, exlo_exportgruppe, exlo_lieferant, exlo_dateinr, exlo_empfaenger, exlo_nachrichtennr, exlo_bkor_nummer_bis, exlo_zeitraum_von, exlo_zeitraum_bis, exlo_sendedatum) VALUES (@Mandant, @Exporttyp, @Exportgruppe, @Lieferant, @Dateinr, @Empfaenger, @Nachrichtennr, @BkorNummerBis, @ZeitraumVon, @ZeitraumBis, @Sendedatum)";
        }

        public override Exlo ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // Missing or null columns give defaults: 0 for the numbers, null for the strings and
            // DateTime.MinValue for the dates. exlo_mandant is read as a byte, so a wider numeric
            // value above 255 makes Convert.ChangeType throw an OverflowException.
            return new Exlo
            {
                exlo_mandant = _ErmittleWert<byte>(datensatz, "exlo_mandant"),
                exlo_exporttyp = _ErmittleWert<string>(datensatz, "exlo_exporttyp"),
                exlo_exportgruppe = _ErmittleWert<string>(datensatz, "exlo_exportgruppe"),
                exlo_lieferant = _ErmittleWert<string>(datensatz, "exlo_lieferant"),
                exlo_dateinr = _ErmittleWert<int>(datensatz, "exlo_dateinr"),
                exlo_empfaenger = _ErmittleWert<string>(datensatz, "exlo_empfaenger"),
                exlo_nachrichtennr = _ErmittleWert<int>(datensatz, "exlo_nachrichtennr"),
                exlo_bkor_nummer_bis = _ErmittleWert<int>(datensatz, "exlo_bkor_nummer_bis"),
                exlo_zeitraum_von = _ErmittleWert<System.DateTime>(datensatz, "exlo_zeitraum_von"),
                exlo_zeitraum_bis = _ErmittleWert<System.DateTime>(datensatz, "exlo_zeitraum_bis"),
                exlo_sendedatum = _ErmittleWert<System.DateTime>(datensatz, "exlo_sendedatum"),
                Status = ElementStatus.Unveraendert
            };
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Exlo element)
        {
            // Each name matches a placeholder of the insert. A null lieferant is stored as an
            // empty string, and other nulls become DBNull through Abfragen.ErzeugeParameter. These
            // parameters come from the factory's access, not from this mapper's _DbZugriff.
            return new[]
            {
                Abfragen.ErzeugeParameter("@Exporttyp", element.exlo_exporttyp),
                Abfragen.ErzeugeParameter("@Exportgruppe", element.exlo_exportgruppe),
                Abfragen.ErzeugeParameter("@Lieferant", element.exlo_lieferant ?? string.Empty),
                Abfragen.ErzeugeParameter("@Dateinr", element.exlo_dateinr),
                Abfragen.ErzeugeParameter("@Empfaenger", element.exlo_empfaenger),
                Abfragen.ErzeugeParameter("@Nachrichtennr", element.exlo_nachrichtennr),
                Abfragen.ErzeugeParameter("@BkorNummerBis", element.exlo_bkor_nummer_bis),
                Abfragen.ErzeugeParameter("@ZeitraumVon", element.exlo_zeitraum_von),
                Abfragen.ErzeugeParameter("@ZeitraumBis", element.exlo_zeitraum_bis),
                Abfragen.ErzeugeParameter("@Sendedatum", element.exlo_sendedatum)
            };
        }
    }
}

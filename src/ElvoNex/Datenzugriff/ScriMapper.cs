/*
 * Maps the export script settings of dbo.scri to Scri objects. Select, update and insert are set
 * as strings, each read row becomes an unchanged Scri, and one parameter list feeds both update
 * and insert. A script is identified by the client number together with scri_script.
 */
using System;
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Mapper of the export scripts of the caller's client.
    /// </summary>
    public class ScriMapper : DatenMapper<Scri>, IScriMapper
    {
        protected override void _DefiniereGenerierteSqlStatements()
        {
            // Reads only the scripts of the client passed as @Mandant.
            _SqlSelectAlle = @"SELECT * FROM dbo.scri WHERE scri_mandant = @Mandant";
            // scri_mandant and scri_script stay in the WHERE clause, so an update changes only the
            // schedule, the last run, the output flags, scri_edem_edem and the autoscript flag.
            _SqlUpdate = @"UPDATE dbo.scri SET scri_frequenz = @Frequenz, scri_wochentag = @Wochentag, scri_letzteausfuehrung = @LetzteAusfuehrung, scri_csvdateiname_mit_datum = @MitDatum, scri_ergebnis_mit_kopf = @MitKopf, scri_edem_edem = @EdemEdem, scri_autoscript = @Autoscript WHERE scri_mandant = @Mandant AND scri_script = @Script";
            // Writes the same columns as the update plus the two key columns.
            _SqlInsert = @"INSERT INTO dbo.scri (scri_mandant, scri_script, scri_frequenz, scri_wochentag, scri_letzteausfuehrung, scri_csvdateiname_mit_datum, scri_ergebnis_mit_kopf, scri_edem_edem, scri_autoscript) VALUES (@Mandant, @Script, @Frequenz, @Wochentag, @LetzteAusfuehrung, @MitDatum, @MitKopf, @EdemEdem, @Autoscript)";
        }

        public override Scri ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // scri_wochentag, scri_letzteausfuehrung and scri_edem_edem are read as nullable, so a
            // NULL column stays null; the frequency and the three flags are read as non-nullable
            // types.
            return new Scri
            {
                scri_mandant = _ErmittleWert<byte>(datensatz, "scri_mandant"),
                scri_script = _ErmittleWert<string>(datensatz, "scri_script"),
                scri_frequenz = _ErmittleWert<byte>(datensatz, "scri_frequenz"),
                scri_wochentag = _ErmittleWert<byte?>(datensatz, "scri_wochentag"),
                scri_letzteausfuehrung = _ErmittleWert<DateTime?>(datensatz, "scri_letzteausfuehrung"),
                scri_csvdateiname_mit_datum = _ErmittleWert<bool>(datensatz, "scri_csvdateiname_mit_datum"),
                scri_ergebnis_mit_kopf = _ErmittleWert<bool>(datensatz, "scri_ergebnis_mit_kopf"),
                scri_edem_edem = _ErmittleWert<decimal?>(datensatz, "scri_edem_edem"),
                scri_autoscript = _ErmittleWert<bool>(datensatz, "scri_autoscript"),
                Status = ElementStatus.Unveraendert
            };
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Scri element)
        {
            // Each parameter name here matches a placeholder of both the update and the insert
            // statement, so one list serves both.
            return new[]
            {
                Abfragen.ErzeugeParameter("@Script", element.scri_script),
                Abfragen.ErzeugeParameter("@Frequenz", element.scri_frequenz),
                Abfragen.ErzeugeParameter("@Wochentag", element.scri_wochentag),
                Abfragen.ErzeugeParameter("@LetzteAusfuehrung", element.scri_letzteausfuehrung),
                Abfragen.ErzeugeParameter("@MitDatum", element.scri_csvdateiname_mit_datum),
                Abfragen.ErzeugeParameter("@MitKopf", element.scri_ergebnis_mit_kopf),
                Abfragen.ErzeugeParameter("@EdemEdem", element.scri_edem_edem),
                Abfragen.ErzeugeParameter("@Autoscript", element.scri_autoscript)
            };
        }
    }
}

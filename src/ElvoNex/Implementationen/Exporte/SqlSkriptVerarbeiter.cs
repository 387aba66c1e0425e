/*
 * Runs each scheduled SQL script file and writes its result to a CSV file. Verarbeite first checks
 * its arguments and stores the server parameter in a field, which later file-read logging relies
 * on. It then resolves the folder the script files are read from, keeps only the scripts due today
 * and, for each one, reads the file and passes SQL text and target file name to the CSV generator.
 * Afterwards it stamps the last-run time and saves the record through the mapper. Any exception is
 * logged and ends processing of the remaining scripts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;
using Implementationen;

namespace ElvoNex.Implementationen.Exporte
{
    public class SqlSkriptVerarbeiter : ISqlSkriptVerarbeiter
    {
        private readonly IDateiBasisOperationen _DateiBasisOperationen;
        private readonly IBasispfadErmittler _BasispfadErmittler;
        private readonly ISqlSkriptCsvDateiErzeuger _SqlSkriptCsvDateiErzeuger;
        private readonly IScriMapper _ScriMapper;
        /// <summary>
        /// Set by _PruefeParameter; _LeseSkriptdateiAus reads UserId from it, so it must be set
        /// before any file is read.
        /// </summary>
        private ServerParameter _ServerParameter;

        public SqlSkriptVerarbeiter() : this(new DateiBasisOperationen(),new SqlSkriptBasispfadErmittler(),new SqlSkriptCsvDateiErzeuger(), new ScriMapper())
        {
        }

        public SqlSkriptVerarbeiter(IDateiBasisOperationen dateiBasisOperationen, IBasispfadErmittler basispfadErmittler, ISqlSkriptCsvDateiErzeuger sqlSkriptCsvDateiErzeuger, IScriMapper scriMapper)
        {
            _DateiBasisOperationen = dateiBasisOperationen;
            _BasispfadErmittler = basispfadErmittler;
            _SqlSkriptCsvDateiErzeuger = sqlSkriptCsvDateiErzeuger;
            _ScriMapper = scriMapper;
        }

        public void Verarbeite(ServerParameter serverParameter, IList<Scri> skriptListe, string transferpfad)
        {
            try
            {
                _PruefeParameter(serverParameter, skriptListe, transferpfad);
                var skriptpfad = _BasispfadErmittler.ErmittleBasisPfad(serverParameter);
                // The schedule filter runs lazily inside the loop, so each script is checked right
                // before it is executed.
                foreach (var skript in skriptListe.Where(skript => _DarfDieseSkriptHeuteAusgefuehrtWerden(serverParameter.UserId, skript)))
                {
                    _FuehreSkriptAus(serverParameter,transferpfad, skript, skriptpfad);
                }
            }
            catch (Exception exception)
            {
                LogSchreiber.SchreibeException(exception, serverParameter.UserId, "IPOS");
            }
        }

        /// <summary>
        /// The last-run date is saved even when _FuehreAus skipped the script because its file was
        /// missing or empty.
        /// </summary>
        private void _FuehreSkriptAus(ServerParameter serverParameter, string transferpfad, Scri skript, string skriptpfad)
        {
            _FuehreAus(serverParameter,skript, skriptpfad, transferpfad);
            _AktualisiereScriUmLetzteAusfuehrungsdatum(serverParameter, skript);
        }

        private void _AktualisiereScriUmLetzteAusfuehrungsdatum(ServerParameter serverParameter, Scri skript)
        {
            _AktualisiereScriDatensatz(skript);
            _ScriMapper.Speichere(serverParameter, skript);
        }

        private void _AktualisiereScriDatensatz(Scri skript)
        {
            // Marks the record as changed so that Speichere persists the new timestamp.
            skript.Status = ElementStatus.Geaendert;
            skript.scri_letzteausfuehrung = DatumsHelper.Jetzt();
        }

        /// <summary>
        /// Frequency 1 means daily and 2 means weekly; any other value is logged and the script is
        /// skipped.
        /// </summary>
        private static bool _DarfDieseSkriptHeuteAusgefuehrtWerden(string userId, Scri skript)
        {
            var frequenz = skript.scri_frequenz;
            var letzteAusfuehrung = skript.scri_letzteausfuehrung;

            if (frequenz != 1 && frequenz != 2)
            {
                LogSchreiber.SchreibeLogEintrag(
                    LogLevel.ERROR,
                    $"Es wurde Keine gültige Ausführungsfrequenz für Skript {skript.scri_script} eingetragen! (Gültig sind 1 oder 2)",
                    userId ?? string.Empty,
                    "TaskAusfuehrer");
                return false;
            }

            // Daily: due if the script never ran or last ran before today. If it already ran
            // today, this returns false through the final return.
            if (frequenz == 1 && (!letzteAusfuehrung.HasValue || letzteAusfuehrung.Value.Date < DatumsHelper.JetztOhneUhrzeit())) return true;

            if (frequenz == 2)
            {
                var skriptWochentag = skript.scri_wochentag;
                if (skriptWochentag == null)
                {
                    LogSchreiber.SchreibeLogEintrag(
                        LogLevel.ERROR,
                        $"Es wurde Kein Wochentag für die wöchentliche Ausführung von Skript {skript.scri_script} festgelegt!",
                        userId ?? string.Empty,
                        "TaskAusfuehrer");
                    return false;
                }

                // The range 0 to 6 matches the DayOfWeek enum, where 0 is Sunday and 6 is
                // Saturday.
                if (skriptWochentag != null && (skriptWochentag < 0 || skriptWochentag > 6))
                {
                    LogSchreiber.SchreibeLogEintrag(
                        LogLevel.ERROR,
                        $"Es wurde Keine gültige Wochentag für die wöchentliche Ausführung von Skript {skript.scri_script} eingetragen! (Gültig sind 0 bis 6)",
                        userId ?? string.Empty,
                        "TaskAusfuehrer");
                    return false;
                }

                // Prevents a second weekly run on the same day.
                if (letzteAusfuehrung.HasValue && letzteAusfuehrung.Value.Date == DatumsHelper.JetztOhneUhrzeit()) return false;

                // Example: weekday 3 runs only on a Wednesday that has no run recorded today.
                if ((int)skriptWochentag == (int) DatumsHelper.Jetzt().DayOfWeek)
                {
                    return true;
                }
            }
            return false;
        }

        private void _FuehreAus(ServerParameter serverParameter, Scri skript, string skriptpfad, string transferpfad)
        {
            // A missing or empty script file yields an empty parameter object, which the check
            // below rejects, so no CSV is produced.
            var parameter = _ErzeugeParameter(skriptpfad,transferpfad,skript);
            if (_SindParameterUngueltig(parameter))
            {
                return;
            }
            _SqlSkriptCsvDateiErzeuger.Erzeuge(serverParameter,parameter);
        }

        private static bool _SindParameterUngueltig(SqlSkriptCsvDateiErzeugerParameter parameter)
        {
            return string.IsNullOrEmpty(parameter.SqlStatement) || string.IsNullOrEmpty(parameter.ErgebnisDatei);
        }

        private SqlSkriptCsvDateiErzeugerParameter _ErzeugeParameter(string skriptpfad, string transferpfad, Scri skript)
        {
            var skriptDateiInhalt = _LeseSkriptdateiAus(skriptpfad,skript.scri_script);
            if (string.IsNullOrEmpty(skriptDateiInhalt))
            {
                return new SqlSkriptCsvDateiErzeugerParameter();
            }

            // Only the file name without extension is taken from this path, so the directory part
            // has no effect on the result.
            var skriptDateiname = _DateiBasisOperationen.FuegeZusammen(transferpfad, skript.scri_script);
            var csvDateiZusatz = string.Empty;

            if (skript.scri_csvdateiname_mit_datum)
            {
                // With this option, a script "umsatz.sql" yields "umsatz_yyyyMMdd_HHmmss.csv" in
                // the transfer folder. Without it the file is "umsatz.csv", which a later run
                // replaces or appends to, depending on the generator.
                csvDateiZusatz = DatumsHelper.Jetzt().ToString("_yyyyMMdd_HHmmss");
            }

            var ergebnisDatei = Path.Combine(transferpfad, Path.GetFileNameWithoutExtension(skriptDateiname) + csvDateiZusatz + ".csv");

            return new SqlSkriptCsvDateiErzeugerParameter
            {
                SqlStatement = skriptDateiInhalt,
                ErgebnisDatei = ergebnisDatei,
                Scriptname = skript.scri_script,
                ErgebnisMitKopf = skript.scri_ergebnis_mit_kopf
            };
        }

        private string _LeseSkriptdateiAus(string pfad, string skriptDatei)
        {
            if(!_DateiBasisOperationen.ExistiertDieDateiImVerzeichnis(pfad,skriptDatei))
            {
                LogSchreiber.SchreibeLogEintrag(LogLevel.ERROR,$"Datei: {skriptDatei} konnte im Verzeichnis: {pfad} nicht gefunden werden.",_ServerParameter.UserId ?? string.Empty, "TaskAusfuehrer");
                return string.Empty;
            }

            var pfadMitDatei = _DateiBasisOperationen.FuegeZusammen(pfad, skriptDatei);
            return _DateiBasisOperationen.LeseDateiAus(pfadMitDatei);
        }

        private void _PruefeParameter(ServerParameter serverParameter, IList<Scri> skriptListe, string transferpfad)
        {
            if (serverParameter == null) throw new ArgumentNullException(nameof(serverParameter));
            if (skriptListe == null) throw new ArgumentNullException(nameof(skriptListe));
            // Only null is rejected here; an empty transfer path passes.
            if (transferpfad == null) throw new ArgumentOutOfRangeException(nameof(transferpfad));
            _ServerParameter = serverParameter;
        }
    }
}

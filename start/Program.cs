using System;
using System.Globalization;
using System.IO;
using System.Text.Json;
using ElvoNex;
using ElvoNex.Datenzugriff;
using ElvoNex.Implementationen.Exporte;
using GlobaleDefinitionen;
using SqlServerStandIn;

namespace ElvoNex.Start
{
    /// <summary>
    /// Runs one task: dotnet run --project start -- &lt;task&gt; [last run], where task is a Tasks name
    /// or Export (the export run); Schema loads src/Datenbank/ElvoNex.sql through the stand-in.
    /// </summary>
    public static class Program
    {
        private class Einstellungen
        {
            public string Providertyp { get; set; }
            public string Verbindungszeichenfolge { get; set; }
            public byte Mandant { get; set; }
            public string UserId { get; set; }
            public string Sprache { get; set; }
            public short Editor { get; set; }
            public string DbName { get; set; }
            public string Haendlerid { get; set; }
        }

        public static int Main(string[] argumente)
        {
            // System.Text.Json matches property names case-sensitively by default, so the JSON
            // keys must be spelled exactly as these properties.
            var einstellungen = JsonSerializer.Deserialize<Einstellungen>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "elvonex.json")));
            DbZugriffSql.Providertyp = einstellungen.Providertyp;
            DbZugriffSql.Verbindungszeichenfolge = einstellungen.Verbindungszeichenfolge;
            var parameter = new ServerParameter
            {
                Mandant = einstellungen.Mandant,
                UserId = einstellungen.UserId,
                Sprache = einstellungen.Sprache,
                Editor = einstellungen.Editor,
                DbName = einstellungen.DbName,
                Haendlerid = einstellungen.Haendlerid
            };

            var name = argumente.Length > 0 ? argumente[0] : string.Empty;
            if (name == "Schema")
            {
                // The script path is relative and is resolved against the current directory, not
                // the program folder, so Schema only finds the script when started from the folder
                // that holds src.
                StandInFabrik.LadeSkript(einstellungen.Verbindungszeichenfolge, Path.Combine("src", "Datenbank", "ElvoNex.sql"));
                return 0;
            }

            var ausfuehrer = _ErmittleAusfuehrer(name);
            if (ausfuehrer == null)
            {
                LogSchreiber.SchreibeLogEintrag(LogLevel.Error, $"Unbekannte Aufgabe '{name}'. Möglich sind Export und {string.Join(", ", Enum.GetNames(typeof(Tasks)))}.", parameter.UserId, "Start");
                return 1;
            }

            // The last run is read in German order, day before month (dd.MM.yyyy), and text in
            // another form throws FormatException; without a second argument it stays null.
            var task = new Task { task_letzteausfuehrung = argumente.Length > 1 ? DateTime.Parse(argumente[1], CultureInfo.GetCultureInfo("de-DE")) : (DateTime?)null };
            ausfuehrer.FuehreAus(task, parameter);
            return 0;
        }

        private static ITaskAusfuehrer _ErmittleAusfuehrer(string name)
        {
            if (name == "Export")
                return new ExportTaskAusfuehrer();
            Tasks task;
            // Enum.TryParse also accepts digits and parses numbers that no member has; IsDefined
            // rejects those, so "99" is reported as unknown instead of reaching the factory.
            return Enum.TryParse(name, out task) && Enum.IsDefined(typeof(Tasks), task)
                ? Fabriken.ExportFabrik().Erzeuge<ITaskAusfuehrer>(task)
                : null;
        }
    }
}

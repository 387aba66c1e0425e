/*
 * Produces one EDIFACT export file per call and logs it. Erzeuge reads the client master row,
 * takes the supplier from the first booking, and gathers the start values and the next file and
 * message numbers into a ReportParameter. It then lets the report build the segments and the name
 * builder build the file name, writes the file, and saves a new exlo row from the same parameters.
 * Subclasses only choose the collaborators.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ElvoNex.Implementationen.Exporte;
using GlobaleDefinitionen;
using Implementationen;

namespace ElvoNex.Implementationen.Edifact
{
    /// <summary>
    /// Writes the bookings of one manufacturer as one EDIFACT file into
    /// transfer/group/type and logs it in exlo, with the numbers, the period and the last booking
    /// number, so that the next run continues after it.
    /// </summary>
    public abstract class ExportAuswertungsdatenErzeugerBasis : IExportErzeuger<ExportAuswertungsdaten>
    {
        private readonly IMansService _MansService;
        private readonly IExloService _ExloService;
        private readonly IDateiSchreiber _DateiSchreiber;
        private readonly IReport _Report;
        private readonly IExportNummernErmittler _ExportNummernErmittler;
        private readonly IDateinamenErsteller _DateinamenErsteller;

        protected ExportAuswertungsdatenErzeugerBasis(IMansService mansService, IExloService exloService, IDateiSchreiber dateiSchreiber,
            IReport report, IExportNummernErmittler exportNummernErmittler, IDateinamenErsteller dateinamenErsteller)
        {
            _MansService = mansService;
            _ExloService = exloService;
            _DateiSchreiber = dateiSchreiber;
            _Report = report;
            _ExportNummernErmittler = exportNummernErmittler;
            _DateinamenErsteller = dateinamenErsteller;
        }

        /// <summary>
        /// Holds the directory of the last call and stays null until Erzeuge runs.
        /// </summary>
        public string Verzeichnis { get; private set; }

        public void Erzeuge(ServerParameter parameter, string transferpfad, Exli export, IList<ExportAuswertungsdaten> daten)
        {
            // Without a client row an empty Mans is used, so the client ILN and home currency are
            // null.
            var mans = _MansService.HoleAlle(parameter).FirstOrDefault() ?? new Mans();
            // First throws on an empty list, and the supplier of the first booking is used for the
            // whole file.
            var lieferant = daten.First().GlnHersteller;
            var reportParameter = new ReportParameter<ExportAuswertungsdaten>
            {
                Mandant = mans.mans_ilnummer,
                Hauswaehrung = mans.mans_hauswaer,
                Lieferant = lieferant,
                EmpfaengerGln = export.exli_empfaenger,
                Export = export,
                ExportLog = _ExloService.ErmittleExportStartwerte(parameter, export.exli_exporttyp, export.exli_exportgruppe, lieferant),
                Exportdaten = daten,
                DateiNr = _ExportNummernErmittler.ErmittleNaechsteDateiNrFuerExportTyp(parameter, export.exli_exporttyp, export.exli_exportgruppe),
                NachrichtenNr = _ExportNummernErmittler.ErmittleLetzteNachrichtenNrFuerExportTyp(parameter, export.exli_exporttyp, export.exli_exportgruppe)
            };
            // Each segment is turned into its string form.
            var segmente = _Report.Erstelle(parameter, reportParameter).Select(x => x.ToString()).ToList();
            var dateiname = _DateinamenErsteller.Erstelle(parameter, mans.mans_ilnummer, lieferant, reportParameter.DateiNr);
            Verzeichnis = Path.Combine(transferpfad, export.exli_exportgruppe, export.exli_exporttyp);
            // UTF8Encoding(false) writes UTF-8 without a byte order mark.
            _DateiSchreiber.Schreibe(segmente, Path.Combine(Verzeichnis, dateiname), new UTF8Encoding(false));
            // The log is saved only after the file is written, so a failed save throws with the
            // file already on disk.
            _SchreibeExportLog(parameter, export, reportParameter);
        }

        private void _SchreibeExportLog(ServerParameter parameter, Exli export, ReportParameter<ExportAuswertungsdaten> reportParameter)
        {
            // File and message numbers are logged as they were handed to the report, and the
            // booking number and period come from the exported data, so the next run's start
            // values follow on from them.
            var fehler = _ExloService.Speichere(parameter, new Exlo
            {
                Mandant = parameter.Mandant,
                exlo_exporttyp = export.exli_exporttyp,
                exlo_exportgruppe = export.exli_exportgruppe,
                exlo_empfaenger = export.exli_empfaenger,
                exlo_lieferant = reportParameter.Lieferant,
                exlo_dateinr = reportParameter.DateiNr,
                exlo_nachrichtennr = reportParameter.NachrichtenNr,
                exlo_bkor_nummer_bis = reportParameter.ErmittleMaxBkorNummer(),
                exlo_zeitraum_von = reportParameter.ErmittleMinBuchungsDatum(),
                exlo_zeitraum_bis = reportParameter.ErmittleMaxBuchungsDatum(),
                exlo_sendedatum = DatumsBereitsteller.Jetzt()
            });
            // A null result counts as success, and any error is raised with its display text.
            if (fehler != null && fehler.HatFehler())
                throw new InvalidDataException(fehler.Anzeigetext());
        }
    }
}

/*
 * Uploads image files that changed since the task's last run to every FTP target stored for the
 * export format BILDEXP, and reports problems through the returned FehlerObjekt. Exportiere looks
 * up the targets through the Edem service and reads the local image folder from option 5000. It
 * then asks the file operations for the updated files and, for each target, uploads every file
 * through the uploader. The uploader is shared, stateful input and output: its DateiVerschieben
 * flag and current EdemEdem are set before uploading, and its Fehler list is read after each file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElvoNex.Implementationen.Exporte;
using GlobaleDefinitionen;
using GlobaleDefinitionen.Extensions;
using Implementationen;
using Implementationen.EDI;

namespace ElvoNex.Implementationen
{
    /// <summary>
    /// Exportiert Bilder auf einen FTP-Server
    /// </summary>
    public class BilderFtpExportierer : IBilderExportierer
    {
        private readonly IEdemService _EdemService;
        private readonly IDateiHochlader _DateiHochlader;
        private readonly IDateiBasisOperationen _DateiBasisOperationen;
        private readonly IOptiService _OptiService;

        /// <summary>
        /// Format key passed to the Edem lookup; only entries stored under it become upload
        /// targets.
        /// </summary>
        private const String _EdemFormat = "BILDEXP";

        /// <summary>
        /// Default constructor wires the concrete implementations; the second constructor accepts
        /// injected ones, which Exportiere checks for null before use.
        /// </summary>
        public BilderFtpExportierer() : this(
            new EdemImplementation(),
            new DateiHochlader(),
            new DateiBasisOperationen(),
            new OptiImplementation())
        {
        }

        public BilderFtpExportierer(IEdemService edemService, IDateiHochlader dateiHochlader, IDateiBasisOperationen dateiBasisOperationen, IOptiService optiService)
        {
            _EdemService = edemService;
            _DateiHochlader = dateiHochlader;
            _DateiBasisOperationen = dateiBasisOperationen;
            _OptiService = optiService;
        }

        public IFehlerObjekt Exportiere(ServerParameter serverParameter, Task task)
        {
            FehlerObjekt fehlerObjekt = new FehlerObjekt();

            //Prüfen, ob alle Daten da sind
            if (_EdemService == null ||
                _DateiHochlader == null ||
                _DateiBasisOperationen == null)
            {
                // Missing collaborators become an error result instead of an exception, and
                // nothing is looked up or uploaded.
                return _FuegeFehlerHinzu(fehlerObjekt, "Schwerwiegender Fehler. Ausführungskomponenten fehlen!");
            }

            try
            {
                //Edem-Daten für die Bilder laden
                var zielServerEdem = _EdemService.ErmittleFtpDatenFuer(serverParameter, _EdemFormat);
                // An empty or missing target list ends the run with an error before any file is
                // searched.
                if (!zielServerEdem.HatElemente())
                {
                    return _FuegeFehlerHinzu(fehlerObjekt, "Keine Edem-Einträge gefunden. FTP-Upload abgebrochen");
                }

                //Die Dateien nicht verschieben
                _DateiHochlader.DateiVerschieben = false;

                //Datum bestimmen, ab wann die Bilder geholt werden sollen
                DateTime datumFuerDateisuche = task.task_letzteausfuehrung.HasValue && task.task_letzteausfuehrung.Value != DateTime.MinValue
                    ? task.task_letzteausfuehrung.Value
                    : DatumsHelper.JetztOhneUhrzeit().AddDays(-1);

                //Lokalen Bilderordner holen
                var bilderordner = _OptiService.HoleStringWert(serverParameter, 5000);

                //Aktuelle Dateien aus dem Ordner für die Bilderhaltung holen
                var dateinamen = _DateiBasisOperationen.HoleAlleAktualisiertenDateien(bilderordner, datumFuerDateisuche);
                // The search starts at the task's last run, or at midnight yesterday when no run
                // is recorded or it equals DateTime.MinValue. Finding no updated files is not an
                // error: the still empty FehlerObjekt is returned, so the caller sees success.
                if (dateinamen == null || !dateinamen.Any())
                {
                    return fehlerObjekt;
                }

                //Dateien auf alle Server legen
                foreach (var edem in zielServerEdem)
                {
                    // The uploader takes its target from EdemEdem, so this must be set before the
                    // inner loop uploads for this entry.
                    _DateiHochlader.EdemEdem = edem.edem_edem;
                    //Zum Ziel legen
                    LogSchreiber.SchreibeLogEintrag(LogLevel.Debug,
                        $"Lade {dateinamen.Count} Bilder auf Zielserver {edem.edem_Server1} in Ordner {edem.edem_Pfad_bilder} hoch.", serverParameter.UserId, nameof(NeueBilderHochladenTaskAusfuehrer));
                    //Bilder hochladen
                    foreach (var dateiname in dateinamen)
                    {
                        _DateiHochlader.LadeBildAufDenFtp(serverParameter, dateiname);

                        //Wenn Fehler aufgetreten sind, geben diese zurück
                        if (_DateiHochlader.Fehler != null)
                        {
                            // Errors are copied out of the uploader after each file, and the first
                            // file that produces one stops the whole export, including any targets
                            // not yet reached.
                            fehlerObjekt.AddRange(_DateiHochlader.Fehler);
                        }
                        if (fehlerObjekt.HatFehler())
                        {
                            return fehlerObjekt;
                        }
                    }
                }
            }
            catch (Exception ausnahmefehler)
            {
                // Exceptions from the lookups or uploads become one message in the result, so the
                // try block never lets them escape Exportiere.
                fehlerObjekt.Add(ausnahmefehler.Message);
            }

            return fehlerObjekt;
        }

        /// <summary>
        /// Adds a new Fehler with the given text to the passed object and returns that same object,
        /// so callers can return it directly.
        /// </summary>
        private IFehlerObjekt _FuegeFehlerHinzu(IFehlerObjekt fehlerObjekt, String fehlerMeldung)
        {
            fehlerObjekt.Fehlermeldungen.Add(new Fehler { Fehlermeldung = fehlerMeldung });

            return fehlerObjekt;
        }
    }
}

/*
 * Uploads single files over FTP to the Edem row selected by EdemEdem, and collects problems in
 * Fehler instead of throwing. Each public call clears Fehler, looks up the target row, and opens a
 * fresh FtpClient with that row's server, user, password and port. It then uploads into the row's
 * file folder or image folder. Local cleanup happens only after a successful LadeDateiHoch; images
 * are never touched locally.
 */
using System;
using System.IO;
using FluentFTP;
using GlobaleDefinitionen;

namespace Implementationen.EDI
{
    /// <summary>
    /// Uploads files by FTP to the target <see cref="EdemEdem"/>. After an upload the local file is
    /// moved into the subfolder "Gesendet", deleted, or left, as the flags say.
    /// </summary>
    public class DateiHochlader : IDateiHochlader
    {
        private readonly EdemImplementation _EdemService;

        public DateiHochlader() : this(new EdemImplementation())
        {
        }

        public DateiHochlader(EdemImplementation edemService)
        {
            _EdemService = edemService;
            // Moving is on by default; when both flags are set, DateiLoeschen takes precedence.
            DateiVerschieben = true;
            Fehler = new FehlerListe();
        }

        public bool DateiVerschieben { get; set; }

        public bool DateiLoeschen { get; set; }

        public decimal EdemEdem { get; set; }

        /// <summary>
        /// Fehler holds only the problems of the latest call, because _ErmittleZiel clears it at
        /// the start of every upload.
        /// </summary>
        public FehlerListe Fehler { get; private set; }

        public void LadeDateiHoch(ServerParameter serverParameter, string datei, bool ueberschreiben)
        {
            var edem = _ErmittleZiel(serverParameter);
            // Cleanup runs only when the target exists and the upload reported success, so a
            // skipped or failed file stays where it is.
            if (edem != null && _LadeHoch(edem, datei, edem.edem_Pfad, ueberschreiben))
                _RaeumeAuf(datei);
        }

        /// <summary>
        /// Puts an image into the image folder of the target; the local file stays.
        /// </summary>
        public void LadeBildAufDenFtp(ServerParameter serverParameter, string dateiname)
        {
            var edem = _ErmittleZiel(serverParameter);
            if (edem != null)
                _LadeHoch(edem, dateiname, edem.edem_Pfad_bilder, true);
        }

        private Edem _ErmittleZiel(ServerParameter serverParameter)
        {
            Fehler.Clear();
            var edem = _EdemService.HoleFuer(serverParameter, EdemEdem);
            if (edem == null)
                Fehler.Add($"Kein Edem-Eintrag {EdemEdem} gefunden.");
            return edem;
        }

        private bool _LadeHoch(Edem edem, string datei, string zielordner, bool ueberschreiben)
        {
            try
            {
                using (var client = new FtpClient(edem.edem_Server1, edem.edem_benutzer, edem.edem_passwort, edem.edem_port))
                {
                    client.Connect();
                    // This joins the folder and the bare file name with exactly one slash. For
                    // example, folder "out/" and file "/data/a.csv" give "out/a.csv", while an
                    // empty folder gives just "a.csv".
                    var ziel = (string.IsNullOrEmpty(zielordner) ? string.Empty : zielordner.TrimEnd('/') + "/") + Path.GetFileName(datei);
                    // The final true lets FluentFTP create missing remote folders. With Skip, an
                    // existing remote file yields FtpStatus.Skipped, which is recorded below as
                    // not uploaded and leaves the local file in place.
                    var status = client.UploadFile(datei, ziel, ueberschreiben ? FtpRemoteExists.Overwrite : FtpRemoteExists.Skip, true);
                    if (status == FtpStatus.Success)
                        return true;
                    Fehler.Add($"Die Datei {Path.GetFileName(datei)} wurde nicht hochgeladen ({status}).");
                }
            }
            catch (Exception ex)
            {
                // Connection and transfer exceptions are recorded together with the exception
                // object rather than rethrown, and the method then reports false.
                Fehler.Add($"Die Datei {Path.GetFileName(datei)} konnte nicht hochgeladen werden", ex);
            }
            return false;
        }

        private void _RaeumeAuf(string datei)
        {
            if (DateiLoeschen)
            {
                File.Delete(datei);
            }
            else if (DateiVerschieben)
            {
                // Gesendet is created beside the file; CreateDirectory does nothing if the folder
                // already exists.
                var gesendet = Path.Combine(Path.GetDirectoryName(datei), "Gesendet");
                Directory.CreateDirectory(gesendet);
                // The move overwrites, so an older file of the same name in Gesendet is replaced.
                File.Move(datei, Path.Combine(gesendet, Path.GetFileName(datei)), true);
            }
        }
    }
}

/*
 * Writes one file as the single entry of a new zip archive, named by its file name alone.
 */
using System.IO;
using System.IO.Compression;

namespace Implementationen
{
    /// <summary>
    /// Packs one file into a new zip archive.
    /// </summary>
    public class DateiZipper : IDateiZipper
    {
        public void Zippe(string datei, string zipDatei)
        {
            // Create mode cannot open an existing file, so an old archive is deleted first.
            if (File.Exists(zipDatei))
                File.Delete(zipDatei);
            using (var archiv = ZipFile.Open(zipDatei, ZipArchiveMode.Create))
            {
                archiv.CreateEntryFromFile(datei, Path.GetFileName(datei));
            }
        }
    }
}

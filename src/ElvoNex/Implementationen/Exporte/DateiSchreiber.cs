using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ElvoNex.Implementationen.Exporte
{
    /// <summary>
    /// Appends lines to a file, creating the file and its folder when missing.
    /// </summary>
    public class DateiSchreiber : IDateiSchreiber
    {
        public void Schreibe(IEnumerable<string> zeilen, string datei, Encoding encoding)
        {
            var verzeichnis = Path.GetDirectoryName(datei);
            if (!string.IsNullOrEmpty(verzeichnis))
                Directory.CreateDirectory(verzeichnis);
            File.AppendAllLines(datei, zeilen, encoding);
        }
    }
}

using System.Collections.Generic;
using System.IO;
using FileHelpers;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// Writes records as CSV through FileHelpers, with <see cref="HeaderText"/> as first line.
    /// </summary>
    public class CsvDateiErsteller<T> : ICsvDateiErsteller<T> where T : class
    {
        public string HeaderText { get; set; }

        public void Erstelle(IEnumerable<T> datensaetze, string datei)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(datei)));
            var engine = new FileHelperEngine<T> { HeaderText = HeaderText };
            engine.WriteFile(datei, datensaetze);
        }
    }
}

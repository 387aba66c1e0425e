/*
 * Keeps one StreamWriter open from Initialisiere until Dispose and passes each line to it, so
 * Initialisiere must be called before SchreibeZeile.
 */
using System.IO;
using System.Text;
using GlobaleDefinitionen;

namespace Implementationen
{
    /// <summary>
    /// Writes lines into one file until it is disposed.
    /// </summary>
    public class StreamWriterBereitsteller : IStreamWriterBereitsteller
    {
        private StreamWriter _Writer;

        public void Initialisiere(string datei, bool anhaengen, Encoding encoding)
        {
            _Writer = new StreamWriter(datei, anhaengen, encoding);
        }

        public void SchreibeZeile(string zeile)
        {
            _Writer.WriteLine(zeile);
        }

        public void Dispose()
        {
            _Writer?.Dispose();
            // A second Dispose then finds null and does nothing.
            _Writer = null;
        }
    }
}

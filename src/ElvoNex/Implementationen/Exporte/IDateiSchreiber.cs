/*
 * Contract for writing a sequence of lines to a file in a given encoding.
 */
using System.Collections.Generic;
using System.Text;

namespace ElvoNex.Implementationen.Exporte
{
    public interface IDateiSchreiber
    {
        void Schreibe(IEnumerable<string> zeilen, string datei, Encoding encoding);
    }
}

/*
 * Disposable line writer that is initialised with a file, an append flag and an encoding, then
 * written to line by line.
 */
using System;
using System.Text;

namespace GlobaleDefinitionen
{
    public interface IStreamWriterBereitsteller : IDisposable
    {
        void Initialisiere(string datei, bool anhaengen, Encoding encoding);

        void SchreibeZeile(string zeile);
    }
}

/*
 * Declares writing records to a CSV file with a settable header line.
 */
using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    public interface ICsvDateiErsteller<T> where T : class
    {
        string HeaderText { get; set; }

        void Erstelle(IEnumerable<T> datensaetze, string datei);
    }
}

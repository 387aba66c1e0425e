/*
 * File-system operations behind an interface, so callers can combine paths, test for and read
 * files, and list recently written files.
 */
using System;
using System.Collections.Generic;

namespace Implementationen
{
    public interface IDateiBasisOperationen
    {
        string FuegeZusammen(string pfad, string datei);
        bool ExistiertDieDateiImVerzeichnis(string pfad, string datei);
        string LeseDateiAus(string datei);
        IList<string> HoleAlleAktualisiertenDateien(string verzeichnis, DateTime geaendertAb);
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Implementationen
{
    /// <summary>
    /// File operations of the file system.
    /// </summary>
    public class DateiBasisOperationen : IDateiBasisOperationen
    {
        public string FuegeZusammen(string pfad, string datei)
        {
            return Path.Combine(pfad, datei);
        }

        public bool ExistiertDieDateiImVerzeichnis(string pfad, string datei)
        {
            return File.Exists(Path.Combine(pfad, datei));
        }

        public string LeseDateiAus(string datei)
        {
            return File.ReadAllText(datei);
        }

        /// <summary>
        /// The files of the folder written after the given time.
        /// </summary>
        public IList<string> HoleAlleAktualisiertenDateien(string verzeichnis, DateTime geaendertAb)
        {
            return Directory.GetFiles(verzeichnis).Where(x => File.GetLastWriteTime(x) > geaendertAb).OrderBy(x => x).ToList();
        }
    }
}

/*
 * Thin wrappers over Path and Directory that split a file name into folder and name, join paths,
 * and create a folder only when it is missing.
 */
using System.IO;

namespace Implementationen
{
    /// <summary>
    /// Folder operations of the file system.
    /// </summary>
    public class VerzeichnisBasisOperationen : IVerzeichnisBasisOperationen
    {
        public string BestimmeVerzeichnis(string dateiname)
        {
            // Gives an empty string for a bare name such as "a.txt" and null for a root path.
            return Path.GetDirectoryName(dateiname);
        }

        public string BestimmeDateinamen(string dateiname)
        {
            return Path.GetFileName(dateiname);
        }

        public void PruefeUndErstelleVerzeichnisse(string verzeichnis)
        {
            // CreateDirectory also builds missing parent folders.
            if (!ExistiertDasVerzeichnis(verzeichnis))
                ErstelleVerzeichnis(verzeichnis);
        }

        public string Combine(string pfad, string teil)
        {
            return Path.Combine(pfad, teil);
        }

        public bool ExistiertDasVerzeichnis(string verzeichnis)
        {
            return Directory.Exists(verzeichnis);
        }

        public void ErstelleVerzeichnis(string verzeichnis)
        {
            Directory.CreateDirectory(verzeichnis);
        }
    }
}

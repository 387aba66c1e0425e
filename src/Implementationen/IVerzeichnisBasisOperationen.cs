/*
 * Folder and path helpers behind an interface; VerzeichnisHochladerBasis uses the existence check
 * before listing the files to upload.
 */
namespace Implementationen
{
    public interface IVerzeichnisBasisOperationen
    {
        string BestimmeVerzeichnis(string dateiname);
        string BestimmeDateinamen(string dateiname);
        void PruefeUndErstelleVerzeichnisse(string verzeichnis);
        string Combine(string pfad, string teil);
        bool ExistiertDasVerzeichnis(string verzeichnis);
        void ErstelleVerzeichnis(string verzeichnis);
    }
}

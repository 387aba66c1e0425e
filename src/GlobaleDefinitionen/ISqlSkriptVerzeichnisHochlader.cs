/*
 * Folder uploader whose target-number overload is redeclared with new, hiding the base interface
 * member.
 */
namespace GlobaleDefinitionen
{
    public interface ISqlSkriptVerzeichnisHochlader : IVerzeichnisHochlader
    {
        new void LadeVerzeichnisHoch(ServerParameter serverParameter, string verzeichnis, decimal exportNr);
    }
}

/*
 * Folder uploader contract under its own name; it adds nothing to IVerzeichnisHochlader.
 */
namespace GlobaleDefinitionen
{
    public interface ISeakVerzeichnisHochlader : IVerzeichnisHochlader
    {
    }
}

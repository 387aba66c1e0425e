/*
 * Contract that packs one file into the named zip file.
 */
namespace Implementationen
{
    public interface IDateiZipper
    {
        void Zippe(string datei, string zipDatei);
    }
}

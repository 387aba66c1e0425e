/*
 * Text lookup by key, with the culture set from a language.
 */
namespace ElvoNex.Resourcen
{
    public interface IWinWaResourcenManager
    {
        string this[string schluessel] { get; }

        void SetzeKulturAusSprache(string sprache);
    }
}

/*
 * Declares an error list and the check whether it holds any messages.
 */
namespace GlobaleDefinitionen
{
    public interface IFehlerObjekt
    {
        FehlerListe Fehlermeldungen { get; }
        bool HatFehler();
    }
}

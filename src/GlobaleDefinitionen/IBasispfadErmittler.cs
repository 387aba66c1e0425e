/*
 * Declares how the base folder of exports is found for given server parameters.
 */
namespace GlobaleDefinitionen
{
    public interface IBasispfadErmittler
    {
        string ErmittleBasisPfad(ServerParameter serverParameter);
    }
}

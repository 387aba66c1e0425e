/*
 * Contract that determines the transfer folder path for the caller's server parameters.
 */
namespace GlobaleDefinitionen
{
    public interface ITransferPfadErmittlerBasis
    {
        string ErmittleTransferPfad(ServerParameter serverParameter);
    }
}

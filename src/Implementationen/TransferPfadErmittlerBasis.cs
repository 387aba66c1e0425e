/*
 * Reads the transfer folder from the options service and refuses an empty value. The parameterless
 * constructor builds its own OptiImplementation; the other constructor takes any IOptiService.
 */
using System.IO;
using GlobaleDefinitionen;

namespace Implementationen
{
    /// <summary>
    /// The transfer folder of option 5002.
    /// </summary>
    public class TransferPfadErmittlerBasis : ITransferPfadErmittlerBasis
    {
        private readonly IOptiService _OptiService;

        public TransferPfadErmittlerBasis() : this(new OptiImplementation())
        {
        }

        public TransferPfadErmittlerBasis(IOptiService optiService)
        {
            _OptiService = optiService;
        }

        public string ErmittleTransferPfad(ServerParameter serverParameter)
        {
            // With an empty default, a missing option and an option stored as an empty string both
            // end in the same InvalidDataException.
            var transferpfad = _OptiService.HoleStringWertMitDefault(serverParameter, OptiParameter.Allg_Transferpfad, string.Empty);
            if (string.IsNullOrEmpty(transferpfad))
                throw new InvalidDataException("Der Transferpfad konnte nicht ermittelt werden.");
            return transferpfad;
        }
    }
}

/*
 * Gets a base folder from the option service, using an empty text when the option is unset. A
 * subclass may then extend that folder by overriding _ErweitereTransferPfad, which changes the
 * shared _BasisPfad field in place.
 */
using Implementationen;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// The base folder of option 5001, extended by the subclass's subfolder.
    /// </summary>
    public abstract class BasispfadErmittler : IBasispfadErmittler
    {
        protected string _BasisPfad;
        protected readonly IVerzeichnisBasisOperationen _VerzeichnisBasisOperationen;
        private readonly IOptiService _OptiService;

        /// <summary>
        /// Used when no services are passed in; it builds the concrete option and folder
        /// implementations.
        /// </summary>
        protected BasispfadErmittler() : this(new OptiImplementation(), new VerzeichnisBasisOperationen())
        {
        }

        protected BasispfadErmittler(IOptiService optiService, IVerzeichnisBasisOperationen verzeichnisBasisOperationen)
        {
            _OptiService = optiService;
            _VerzeichnisBasisOperationen = verzeichnisBasisOperationen;
        }

        public string ErmittleBasisPfad(ServerParameter serverParameter)
        {
            // With the string.Empty default, a missing option gives an empty base path unless the
            // subclass adds to it.
            _BasisPfad = _OptiService.HoleStringWertMitDefault(serverParameter, 5001, string.Empty);
            // Must run after the read, because overrides change _BasisPfad and that field is what
            // the method returns.
            _ErweitereTransferPfad();
            return _BasisPfad;
        }

        protected virtual void _ErweitereTransferPfad()
        {
        }
    }
}

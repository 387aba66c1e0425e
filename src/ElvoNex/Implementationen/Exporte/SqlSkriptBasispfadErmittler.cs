/*
 * Builds the folder that SQL script files are read from by adding a subfolder "other" to the base
 * path.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte
{
    public class SqlSkriptBasispfadErmittler : BasispfadErmittler
    {
        protected override void _ErweitereTransferPfad()
        {
            _BasisPfad = _VerzeichnisBasisOperationen.Combine(_BasisPfad, "other");
        }
    }
}

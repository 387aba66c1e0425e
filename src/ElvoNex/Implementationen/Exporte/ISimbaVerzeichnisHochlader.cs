/*
 * Marker interface that gives this uploader its own IVerzeichnisHochlader type.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte
{
    public interface ISimbaVerzeichnisHochlader : IVerzeichnisHochlader
    {
    }
}

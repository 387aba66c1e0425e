/*
 * Scri mapper contract; adds nothing to the generic data mapper.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IScriMapper : IDatenMapper<Scri>
    {
    }
}

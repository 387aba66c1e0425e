/*
 * Contract for the generic load, save and delete service over Scri script rows.
 */
namespace GlobaleDefinitionen
{
    public interface IScriService : IImplementation<Scri>
    {
    }
}

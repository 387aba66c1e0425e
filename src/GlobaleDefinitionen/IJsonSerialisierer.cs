/*
 * Contract for turning any object into its serialized string form.
 */
namespace GlobaleDefinitionen
{
    public interface IJsonSerialisierer
    {
        string Serialisiere(object objekt);
    }
}

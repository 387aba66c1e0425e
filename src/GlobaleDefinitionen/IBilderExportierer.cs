/*
 * Declares an image export for one task that reports its errors as IFehlerObjekt.
 */
namespace GlobaleDefinitionen
{
    public interface IBilderExportierer
    {
        IFehlerObjekt Exportiere(ServerParameter serverParameter, Task task);
    }
}

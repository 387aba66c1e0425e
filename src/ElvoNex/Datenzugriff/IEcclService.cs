using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Service over the eccl rows (the GLN of each manufacturer).
    /// </summary>
    public interface IEcclService : IImplementation<Eccl>
    {
    }
}

using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Mapper of the eccl rows.
    /// </summary>
    public interface IEcclMapper : IDatenMapper<Eccl>
    {
    }
}

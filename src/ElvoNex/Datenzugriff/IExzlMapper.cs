using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Mapper of the exzl rows.
    /// </summary>
    public interface IExzlMapper : IDatenMapper<Exzl>
    {
    }
}

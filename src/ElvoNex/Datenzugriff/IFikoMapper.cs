using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Mapper of the fiko rows.
    /// </summary>
    public interface IFikoMapper : IDatenMapper<Fiko>
    {
    }
}

using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Mapper of the daily sales rows (taum).
    /// </summary>
    public interface ITaumMapper : IDatenMapper<Taum>
    {
    }
}

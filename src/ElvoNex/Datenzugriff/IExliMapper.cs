using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Mapper of the exli rows.
    /// </summary>
    public interface IExliMapper : IDatenMapper<Exli>
    {
    }
}

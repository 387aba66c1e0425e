using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Mapper of the fifk rows.
    /// </summary>
    public interface IFifkMapper : IDatenMapper<Fifk>
    {
    }
}

namespace GlobaleDefinitionen
{
    /// <summary>
    /// Service over the fifk rows.
    /// </summary>
    public interface IFifkService : IImplementation<Fifk>
    {
    }
}

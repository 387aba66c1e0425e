namespace GlobaleDefinitionen
{
    /// <summary>
    /// Service over the exli rows.
    /// </summary>
    public interface IExliService : IImplementation<Exli>
    {
    }
}

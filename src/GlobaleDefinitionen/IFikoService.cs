namespace GlobaleDefinitionen
{
    /// <summary>
    /// Service over the fiko rows.
    /// </summary>
    public interface IFikoService : IImplementation<Fiko>
    {
    }
}

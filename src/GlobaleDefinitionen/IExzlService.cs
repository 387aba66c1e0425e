namespace GlobaleDefinitionen
{
    /// <summary>
    /// Service over the exzl rows.
    /// </summary>
    public interface IExzlService : IImplementation<Exzl>
    {
    }
}

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// A source of database sessions that a service may be given; the mappers open their own
    /// connections through IDbZugriff.
    /// </summary>
    public interface IDbSessionFactory
    {
    }
}

namespace GlobaleDefinitionen
{
    /// <summary>
    /// Marks a service over the rows of type T.
    /// </summary>
    public interface IImplementation<T>
    {
    }
}

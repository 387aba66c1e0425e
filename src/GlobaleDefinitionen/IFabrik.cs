namespace GlobaleDefinitionen
{
    /// <summary>
    /// Hands out the parts of a job by type, or by type and key.
    /// </summary>
    public interface IFabrik
    {
        T Erzeuge<T>() where T : class;

        T Erzeuge<T>(object parameter) where T : class;
    }
}

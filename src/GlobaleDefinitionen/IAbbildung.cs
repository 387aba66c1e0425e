namespace GlobaleDefinitionen
{
    /// <summary>
    /// A row of a table, as the services hand it out.
    /// </summary>
    public interface IAbbildung
    {
        ElementStatus Status { get; set; }
    }
}

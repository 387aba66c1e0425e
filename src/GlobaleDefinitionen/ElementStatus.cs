namespace GlobaleDefinitionen
{
    /// <summary>
    /// Where a row stands between the database and the caller; the mappers save by it.
    /// </summary>
    public enum ElementStatus
    {
        None,
        Unveraendert,
        Geaendert,
        Neu,
        ImServerGespeichert,
        Geladen,
        Ok
    }
}

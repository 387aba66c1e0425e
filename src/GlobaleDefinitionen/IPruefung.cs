namespace GlobaleDefinitionen
{
    /// <summary>
    /// The check of one kind of row.
    /// </summary>
    public interface IPruefung
    {
        FehlerObjekt Pruefe(object element, string propertyName);
    }
}

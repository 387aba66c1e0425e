namespace ElvoNex.Implementationen.Exporte
{
    /// <summary>
    /// The kind of an item description (IMD).
    /// </summary>
    public enum ImdTyp
    {
        Farbe,
        Groesse
    }
}

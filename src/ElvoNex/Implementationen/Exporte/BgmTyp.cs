namespace ElvoNex.Implementationen.Exporte
{
    /// <summary>
    /// The document kind of a report (BGM).
    /// </summary>
    public enum BgmTyp
    {
        Verkaufsbericht,
        Lagerbestandsbericht,
        Umlagerungsbericht
    }
}

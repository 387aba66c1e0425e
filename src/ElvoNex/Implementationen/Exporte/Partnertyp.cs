namespace ElvoNex.Implementationen.Exporte
{
    /// <summary>
    /// The role of a party (NAD).
    /// </summary>
    public enum Partnertyp
    {
        Hersteller,
        Haendler,
        Filiale,
        AbgebendeFiliale,
        AnnehmendeFiliale
    }
}

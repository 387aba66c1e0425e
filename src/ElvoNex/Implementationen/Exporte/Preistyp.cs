namespace ElvoNex.Implementationen.Exporte
{
    /// <summary>
    /// The kind of a price (PRI).
    /// </summary>
    public enum Preistyp
    {
        VkSollOhneMwSt,
        VkPreisOhneMwSt,
        VkPreisMitMwSt,
        HaendlerEkOhneMwSt
    }
}

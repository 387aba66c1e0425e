namespace ElvoNex.Implementationen.Exporte
{
    /// <summary>
    /// The meaning of a date (DTM).
    /// </summary>
    public enum Datumstyp
    {
        ErstellungDesExportsLang,
        ErstellungDesExportsKurz,
        ReportStart,
        ReportEnde,
        Bestand,
        Umlagerung,
        VerkaufLang,
        VerkaufKurz
    }
}

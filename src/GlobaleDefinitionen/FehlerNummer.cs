namespace GlobaleDefinitionen
{
    /// <summary>
    /// Numbers of known errors. "No data" has three spellings of one number: a data kind without
    /// data is not a failed export.
    /// </summary>
    public enum FehlerNummer
    {
        Keine_Daten_gefunden_fuer_Abfrageparameter,
        DatenNichtGefunden = Keine_Daten_gefunden_fuer_Abfrageparameter,
        KeineDatenExportiert = Keine_Daten_gefunden_fuer_Abfrageparameter
    }
}

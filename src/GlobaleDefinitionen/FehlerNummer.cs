namespace GlobaleDefinitionen
{
    /// <summary>
    /// Numbers of known errors.
    /// </summary>
    public enum FehlerNummer
    {
        Keine_Daten_gefunden_fuer_Abfrageparameter,
        DatenNichtGefunden,
        KeineDatenExportiert
    }
}

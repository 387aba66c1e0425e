namespace GlobaleDefinitionen
{
    /// <summary>
    /// Export types whose period rules differ, as exli_exporttyp names them.
    /// </summary>
    public enum ExportTypen
    {
        ANWRINVRPT,
        ANWRSLSRPT
    }
}

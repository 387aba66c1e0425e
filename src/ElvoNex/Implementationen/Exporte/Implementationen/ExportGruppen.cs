namespace ElvoNex.Implementationen.Exporte.Implementationen
{
    /// <summary>
    /// Export groups, as exli_exportgruppe names them.
    /// </summary>
    public enum ExportGruppen
    {
        Brinenex,
        DalrivexPanel
    }
}

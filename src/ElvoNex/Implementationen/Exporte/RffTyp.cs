namespace ElvoNex.Implementationen.Exporte
{
    /// <summary>
    /// The kind of a reference (RFF).
    /// </summary>
    public enum RffTyp
    {
        Tn,
        Cr
    }
}

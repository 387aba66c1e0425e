namespace GlobaleDefinitionen
{
    /// <summary>
    /// The kinds of scheduled task that have a runner.
    /// </summary>
    public enum Tasks
    {
        SimbaExport,
        SeakExport,
        TagesumsatzExport,
        ZukunftPreiseUebergabe,
        LoQaSqlSkripteAusfuehrung,
        NeueBilderHochladen,
        LoQaDatenexport
    }
}

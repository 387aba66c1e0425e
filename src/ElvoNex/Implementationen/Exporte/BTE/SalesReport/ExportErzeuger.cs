namespace ElvoNex.Implementationen.Exporte.BTE.SalesReport
{
    /// <summary>
    /// BTE shares BRINENEX's report shape.
    /// </summary>
    public class ExportErzeuger : BRINENEX.SalesReport.ExportErzeuger
    {
    }
}

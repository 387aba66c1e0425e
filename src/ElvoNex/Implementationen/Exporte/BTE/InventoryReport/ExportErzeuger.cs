namespace ElvoNex.Implementationen.Exporte.BTE.InventoryReport
{
    /// <summary>
    /// BTE shares BRINENEX's report shape.
    /// </summary>
    public class ExportErzeuger : BRINENEX.InventoryReport.ExportErzeuger
    {
    }
}

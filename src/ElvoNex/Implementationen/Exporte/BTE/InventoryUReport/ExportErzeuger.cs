namespace ElvoNex.Implementationen.Exporte.BTE.InventoryUReport
{
    /// <summary>
    /// BTE shares BRINENEX's report shape.
    /// </summary>
    public class ExportErzeuger : BRINENEX.InventoryUReport.ExportErzeuger
    {
    }
}

namespace ElvoNex.Implementationen.Exporte.TELVINIA.InventoryReport
{
    /// <summary>
    /// TELVINIA reads the stock like BRINENEX.
    /// </summary>
    public class ExportdatenErsteller : BRINENEX.InventoryReport.ExportdatenErsteller
    {
    }
}

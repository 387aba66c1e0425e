namespace ElvoNex.Implementationen.Exporte.BTE.InventoryReport
{
    /// <summary>
    /// BTE reads its bookings like BRINENEX.
    /// </summary>
    public class ExportdatenErsteller : BRINENEX.InventoryReport.ExportdatenErsteller
    {
    }
}

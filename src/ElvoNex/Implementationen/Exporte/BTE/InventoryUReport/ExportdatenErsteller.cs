namespace ElvoNex.Implementationen.Exporte.BTE.InventoryUReport
{
    /// <summary>
    /// BTE reads its bookings like BRINENEX.
    /// </summary>
    public class ExportdatenErsteller : BRINENEX.InventoryUReport.ExportdatenErsteller
    {
    }
}

namespace ElvoNex.Implementationen.Exporte.BTE.SalesReport
{
    /// <summary>
    /// BTE reads its bookings like BRINENEX.
    /// </summary>
    public class ExportdatenErsteller : BRINENEX.SalesReport.ExportdatenErsteller
    {
    }
}

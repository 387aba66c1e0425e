using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte
{
    /// <summary>
    /// Builds the segments of one EDIFACT file from the bookings of one manufacturer.
    /// </summary>
    public interface IReport
    {
        IList<Segment> Erstelle(ServerParameter parameter, ReportParameter<ExportAuswertungsdaten> reportParameter);
    }
}

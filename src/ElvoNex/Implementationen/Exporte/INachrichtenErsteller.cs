using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte
{
    /// <summary>
    /// Builds one EDIFACT message (UNH to UNT) from bookings.
    /// </summary>
    public interface INachrichtenErsteller
    {
        IEnumerable<Segment> ErstelleFuer(IList<ExportAuswertungsdaten> auswertungsdaten, string hauswaehrung, int nachrichtennr, int dateinr, string mandantengln);
    }
}

/*
 * Renders the UNZ interchange trailer. The constructor takes the count first and the file number
 * second, so (2, "17") gives UNZ+2+17'.
 */
namespace ElvoNex.Implementationen.Exporte.BRINENEX.InventoryUReport
{
    public class UnzSegment : Segment
    {
        private readonly string _Dateinr;
        private readonly int _NachrichtenAnzahl;

        public UnzSegment(int nachrichtenAnzahl, string dateiNr)
        {
            _Dateinr = dateiNr;
            _NachrichtenAnzahl = nachrichtenAnzahl;
        }

        public override string ToString()
        {
            return string.Format("UNZ+{0}+{1}'", _NachrichtenAnzahl, _Dateinr);
        }
    }
}

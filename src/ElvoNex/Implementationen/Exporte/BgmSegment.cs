/*
 * Renders a BGM segment line from a report type and a document number fixed at construction. The
 * type picks the code in the second element, the number is inserted unchanged, and a fixed 9
 * closes the segment.
 */
using System;

namespace ElvoNex.Implementationen.Exporte
{
  public class BgmSegment : Segment
    {
        private readonly string _Dokumentennummer;
        private readonly BgmTyp _Typ;

        public BgmSegment(BgmTyp typ, string dokumentennummer)
        {
            _Typ = typ;
            _Dokumentennummer = dokumentennummer;
        }

        public override string ToString()
        {
            // Example: Lagerbestandsbericht with number 12 gives BGM+35+12+9'. A type that is not
            // listed throws ArgumentOutOfRangeException when the segment is rendered, not when it
            // is built.
            switch (_Typ)
            {
                case BgmTyp.Lagerbestandsbericht:
                    return String.Format("BGM+35+{0}+9'", _Dokumentennummer);
                case BgmTyp.Verkaufsbericht:
                    return String.Format("BGM+73E+{0}+9'", _Dokumentennummer);
                case BgmTyp.Umlagerungsbericht:
                    return String.Format("BGM+78+{0}+9'", _Dokumentennummer);
                default:
                    throw new ArgumentOutOfRangeException("BgmTyp");
            }
        }
    }

}

/*
 * Renders an IMD segment for a Farbe or Groesse value. The value passes through the base class's
 * ErsetzeSonderzeichen before it is inserted.
 */
using System;


namespace ElvoNex.Implementationen.Exporte
{
  public class ImdSegment : Segment
    {
        private readonly ImdTyp _Typ;
        private readonly string _Wert;

        public ImdSegment(ImdTyp typ, string wert)
        {
            _Typ = typ;
            _Wert = wert;
        }

        public override string ToString()
        {
            // The two types differ only in the second code, 35 versus 98. Any other type throws,
            // but only when ToString runs.
            switch (_Typ)
            {
                case ImdTyp.Farbe:
                    return String.Format("IMD+C+35+{0}::91'", ErsetzeSonderzeichen(_Wert));
                case ImdTyp.Groesse:
                    return String.Format("IMD+C+98+{0}::91'", ErsetzeSonderzeichen(_Wert));
                default:
                    throw new ArgumentOutOfRangeException("ImdTyp");
            }
        }
    }

}

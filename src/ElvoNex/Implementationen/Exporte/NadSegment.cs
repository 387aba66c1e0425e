/*
 * Renders a NAD party segment. The constructor maps the party type to a two-letter qualifier once,
 * and ToString places that qualifier before the GLN.
 */
using System;

using GlobaleDefinitionen.Extensions;

namespace ElvoNex.Implementationen.Exporte
{
  public class NadSegment
        : Segment
    {
        private readonly string _Gln;
        private readonly string _Qualifizierer;

        public NadSegment(Partnertyp angabe, string gln)
        {
            _Gln = gln;

          // Example: Hersteller with GLN 123 renders NAD+SU+123::9'. A type outside these five
          // cases leaves the qualifier null, which String.Format writes as empty text.
          switch (angabe)
            {
              case Partnertyp.Haendler:
                _Qualifizierer = "BY";
                break;
              case Partnertyp.Hersteller:
                _Qualifizierer = "SU";
                break;
              case Partnertyp.Filiale:
                _Qualifizierer = "GY";
                break;
              case Partnertyp.AbgebendeFiliale:
                _Qualifizierer = "SF";
                break;
              case Partnertyp.AnnehmendeFiliale:
                _Qualifizierer = "ST";
                break;
            }
        }

        public override string ToString()
        {
            return String.Format("NAD+{0}+{1}::9'", _Qualifizierer, _Gln);
        }
    }

}

/*
 * Renders a PIA segment with the booking's HerstellerArtikelNr. The value passes through KuerzeAuf
 * with 35 once, at construction, so later changes to the booking do not affect this segment.
 */
using System;

using GlobaleDefinitionen;
using GlobaleDefinitionen.Extensions;

namespace ElvoNex.Implementationen.Exporte
{
  public class PiaSegment : Segment
    {
        private readonly string _HerstellerArtikelNr;

        public PiaSegment(ExportAuswertungsdaten buchung)
        {
            _HerstellerArtikelNr = buchung.HerstellerArtikelNr.KuerzeAuf(35);
        }

        public override string ToString()
        {
            return String.Format("PIA+5+{0}:SA::91'", _HerstellerArtikelNr);
        }
    }

}

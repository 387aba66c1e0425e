/*
 * Builds DalrivexPanel export file names from the client ILN, the file number and the current date
 * and time, after checking that the server parameters, file number and client are present.
 */
using System;
using System.Globalization;
using System.IO;
using ElvoNex.Implementationen.Edifact;
using GlobaleDefinitionen;
using Implementationen;

namespace ElvoNex.Implementationen.Exporte.Implementationen.DalrivexPanel
{
  public class DateinamenErstellerDalrivexPanelBasis : DateinamenErstellerBasis
  {
    protected override void _LegeDateinamenFest()
    {
      var jetzt = DatumsBereitsteller.Jetzt();
      // With _Format "{0}_{1}_{2}_{3}.csv", client "4012345" and file number 7, this gives
      // "0000004012345_000007_" followed by the yyyyMMdd date, an underscore, the HHmmss time and
      // ".csv"; longer values are not cut, and both parts come from one Jetzt call.
      _Dateiname = string.Format(_Format,
                                 _Mandant.PadLeft(13, '0'),
                                 _DateiNr.ToString(CultureInfo.InvariantCulture).PadLeft(6, '0'),
                                 jetzt.ToString("yyyyMMdd"),
                                 jetzt.ToString("HHmmss"));
    }

    protected override void _PruefeParameter(ServerParameter serverParameter, string mandant, string lieferant, int dateiNr)
    {
      if (serverParameter == null)
      {
        throw new System.ArgumentNullException(nameof(serverParameter));
      }

      // Only zero is rejected; negative numbers and an empty supplier pass.
      if (dateiNr == 0)
      {
        throw new InvalidDataException("Die Dateinr ist nicht vorhanden.");
      }

      if (string.IsNullOrEmpty(mandant))
      {
        throw new InvalidDataException("Die ILN des Mandanten ist nicht vorhanden.");
      }
    }
  }
}

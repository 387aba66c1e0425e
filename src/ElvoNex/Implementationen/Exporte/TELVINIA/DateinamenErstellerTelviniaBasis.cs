using System.Globalization;
using ElvoNex.Implementationen.Edifact;
using Implementationen;

namespace ElvoNex.Implementationen.Exporte.TELVINIA
{
    /// <summary>
    /// TELVINIA file names: client GLN, supplier GLN, file number and time.
    /// </summary>
    public abstract class DateinamenErstellerTelviniaBasis : DateinamenErstellerBasis
    {
        protected override void _LegeDateinamenFest()
        {
            _Dateiname = string.Format(_Format, _Mandant.PadLeft(13, '0'), _Lieferant.PadLeft(13, '0'),
                _DateiNr.ToString(CultureInfo.InvariantCulture).PadLeft(6, '0'), DatumsBereitsteller.Jetzt().ToString("yyyyMMddHHmm"));
        }
    }
}

/*
 * _ErstelleDateinamen runs two steps in a fixed order: it first looks up the supplier's Eccl row
 * through the injected IEcclService and keeps it in _Eccl, then fills _Dateiname from the
 * subclass's pattern. _LegeDateinamenFest reads _Eccl.eccl_id, so it depends on the lookup having
 * succeeded before it. A missing row, a row without an id and a blank pattern all raise
 * InvalidDataException, so no partial name is produced.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using ElvoNex.Datenzugriff;
using ElvoNex.Implementationen.Edifact;
using GlobaleDefinitionen;
using Implementationen;

namespace ElvoNex.Implementationen.Exporte.BRINENEX
{
    /// <summary>
    /// Builds BRINENEX file names from the Eccl record whose eccl_gln matches the supplier.
    /// Subclasses set only _Format.
    /// </summary>
    public abstract class DateinamenErstellerBrinenexBasis : DateinamenErstellerBasis
    {
        private readonly IEcclService _EcclService;
        /// <summary>
        /// Set by _ErmittleEccl and read by _LegeDateinamenFest; it stays null until a lookup has
        /// succeeded.
        /// </summary>
        private Eccl _Eccl;

        protected DateinamenErstellerBrinenexBasis(IEcclService ecclService)
        {
            _EcclService = ecclService;
        }

        protected override void _ErstelleDateinamen()
        {
            // The lookup must come first because the name uses the Eccl id.
            _ErmittleEccl();
            _LegeDateinamenFest();
        }

        private void _ErmittleEccl()
        {
            var liste = _EcclService.HoleAlleFuerFilter(_ServerParameter, _ErstelleFilterFuerEccl());
            // An empty result and a first row without eccl_id get separate messages, so the log
            // shows whether the supplier or only its number is missing.
            if (!liste.Any())
            {
                throw new InvalidDataException(string.Format("Der BRINENEX-Lieferant {0} konnte nicht ermittelt werden.",
                    _Lieferant));
            }
            // If several rows share the GLN, the first one the service returns is used.
            _Eccl = liste.FirstOrDefault();
            if (_Eccl == null || string.IsNullOrEmpty(_Eccl.eccl_id))
            {
                throw new InvalidDataException(
                    string.Format("Es konnten keine BRINENEX-Nummer für den Lieferanten {0} ermittelt werden.", _Lieferant));
            }
        }

        private IList<Filterkriterium> _ErstelleFilterFuerEccl()
        {
            return new List<Filterkriterium>
            {
                new Filterkriterium
                {
                    // The only condition is eccl_gln equal to _Lieferant.
                    Filtertyp = Filtertyp.AND,
                    Operator = Operator.Gleich,
                    Tabellenfeld = "eccl_gln",
                    Wert = _Lieferant
                }
            };
        }

        protected override void _LegeDateinamenFest()
        {
            if (string.IsNullOrWhiteSpace(_Format))
            {
                throw new InvalidDataException("Es wurde kein Format definiert.");
            }
            // The placeholders take the client padded to 13 digits, the Eccl id padded to 5, the
            // file number padded to 6, and the current time as yyyyMMddHHmm. For example, client
            // "4012345", id "42" and number 7 give "0000004012345", "00042" and "000007"; PadLeft
            // never shortens longer values.
            _Dateiname = string.Format(_Format, _Mandant.PadLeft(13, '0'), _Eccl.eccl_id.PadLeft(5, '0'),
                _DateiNr.ToString(CultureInfo.InvariantCulture).PadLeft(6, '0'), DatumsBereitsteller.Jetzt().ToString("yyyyMMddHHmm"));
        }
    }
}

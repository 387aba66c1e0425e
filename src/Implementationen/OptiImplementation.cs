/*
 * Option service in which every typed read goes through HoleStringWertMitDefault. That method
 * fetches the option by number through an IN filter, takes the first row after sorting by PC name,
 * and falls back to the default when no row exists or the value is null. Integer reads parse with
 * the invariant culture, date reads with the German culture, and both return the default on any
 * parse failure.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;

namespace Implementationen
{
    /// <summary>
    /// Service over the ERP options; a value is read from the system-wide row of its number.
    /// </summary>
    public class OptiImplementation : ImplementationenBasis<Opti, OptiMapper>, IOptiService
    {
        public OptiImplementation()
            : base(new OptiMapper())
        {
        }

        public string HoleStringWert(ServerParameter serverParameter, int option)
        {
            return HoleStringWertMitDefault(serverParameter, option, null);
        }

        public string HoleStringWertMitDefault(ServerParameter serverParameter, int option, string standard)
        {
            var zeile = HoleOptionenMitKeyListeFuer(serverParameter, option.ToString(CultureInfo.InvariantCulture)).FirstOrDefault();
            // OrderBy places a null opti_pcname before any name, so a row without a PC name wins.
            // For example, rows named null and "KASSE1" yield the null row's value.
            return zeile == null || zeile.opti_wert == null ? standard : zeile.opti_wert;
        }

        public int HoleIntWertMitDefault(ServerParameter serverParameter, int option, int standard)
        {
            int wert;
            // A missing option makes HoleStringWert return null, which TryParse rejects, so the
            // default comes back. "12" gives 12, while "12.0" gives the default.
            return int.TryParse(HoleStringWert(serverParameter, option), NumberStyles.Integer, CultureInfo.InvariantCulture, out wert) ? wert : standard;
        }

        public DateTime HoleDateTimeWertMitDefault(ServerParameter serverParameter, int option, DateTime standard)
        {
            DateTime wert;
            // Text is read with German date rules, day before month; an empty or unparsable value
            // gives the default.
            return DateTime.TryParse(HoleStringWert(serverParameter, option), CultureInfo.GetCultureInfo("de-DE"), DateTimeStyles.None, out wert) ? wert : standard;
        }

        /// <summary>
        /// The options of a comma-separated list of numbers, e.g. "7000,7001".
        /// </summary>
        public IEnumerable<Opti> HoleOptionenMitKeyListeFuer(ServerParameter serverParameter, string optionen)
        {
            // Each entry is trimmed and parsed as an int, so "7000,7001" becomes "7000, 7001" for
            // the IN filter, and a non-number entry throws FormatException.
            var filter = Filterkriterium.FilterkriterienFuer(Filtertyp.Und, GlobaleDefinitionen.Operator.SelectIn, "opti_option", string.Join(", ", optionen.Split(',').Select(x => int.Parse(x.Trim(), CultureInfo.InvariantCulture))));
            return HoleAlleFuerFilter(serverParameter, filter).OrderBy(x => x.opti_pcname);
        }

        public FehlerObjekt SpeichereNeueOption(ServerParameter serverParameter, Opti option)
        {
            try
            {
                Speichere(serverParameter, option);
                // After a save without an exception, the mapper's current messages are returned;
                // an exception instead becomes a FehlerObjekt holding only its message.
                return Mapper.AktuelleFehlermeldungen;
            }
            catch (Exception ex)
            {
                return new FehlerObjekt(ex.Message);
            }
        }
    }
}

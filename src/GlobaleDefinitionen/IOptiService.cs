/*
 * Contract for the option service. Besides the generic load, save and delete of Opti rows, it
 * reads one option's value as text, integer or date with a fallback, looks up several options from
 * a list of numbers, and saves a new option while reporting errors.
 */
using System;
using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// Reads and saves ERP options; a missing option gives the default.
    /// </summary>
    public interface IOptiService : IImplementation<Opti>
    {
        string HoleStringWert(ServerParameter serverParameter, int option);

        string HoleStringWertMitDefault(ServerParameter serverParameter, int option, string standard);

        int HoleIntWertMitDefault(ServerParameter serverParameter, int option, int standard);

        DateTime HoleDateTimeWertMitDefault(ServerParameter serverParameter, int option, DateTime standard);

        /// <summary>
        /// The optionen argument is a comma-separated list of option numbers.
        /// </summary>
        IEnumerable<Opti> HoleOptionenMitKeyListeFuer(ServerParameter serverParameter, string optionen);

        FehlerObjekt SpeichereNeueOption(ServerParameter serverParameter, Opti option);
    }
}

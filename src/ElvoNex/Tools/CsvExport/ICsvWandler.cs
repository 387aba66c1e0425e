/*
 * Declares conversion of one source value, or of a sequence into a list, to target values.
 */
using System.Collections.Generic;

namespace ElvoNex.Tools.CsvExport
{
    public interface ICsvWandler<TQuelle, TZiel>
    {
        TZiel Wandle(TQuelle quelle);

        List<TZiel> Wandle(IEnumerable<TQuelle> liste);
    }
}

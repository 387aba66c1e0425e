using System.Collections.Generic;
using System.Linq;

namespace ElvoNex.Tools.CsvExport
{
    /// <summary>
    /// Converts a source row into its CSV record; the subclass converts one row.
    /// </summary>
    public abstract class CsvWandlerBasis<TQuelle, TZiel> : ICsvWandler<TQuelle, TZiel>
    {
        public TZiel Wandle(TQuelle quelle)
        {
            return _Wandle(quelle);
        }

        public List<TZiel> Wandle(IEnumerable<TQuelle> liste)
        {
            return liste.Select(_Wandle).ToList();
        }

        protected abstract TZiel _Wandle(TQuelle quelle);
    }
}

/*
 * Prices of one store id as a list of size price entries.
 */
using System.Collections.Generic;

namespace ElvoNex.Implementationen.Exporte.Loqa
{
    public class LoqaFilialPreise
    {
        public int customerStoreId { get; set; }
        public IList<LoqaFilialArtikel> items { get; set; }
    }
}

/*
 * Stock of one store id as a list of size quantities.
 */
using System.Collections.Generic;

namespace ElvoNex.Implementationen.Exporte.Loqa
{
    public class LoqaFilialBestand
    {
        public int customerStoreId { get; set; }
        public IList<LoqaFilialArtikelbestand> items { get; set; }
    }
}

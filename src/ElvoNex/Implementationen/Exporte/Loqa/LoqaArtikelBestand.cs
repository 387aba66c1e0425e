/*
 * Stock for one article id, split into per-store lists of size quantities.
 */
using System.Collections.Generic;

namespace ElvoNex.Implementationen.Exporte.Loqa
{
    public class LoqaArtikelBestand
    {
        public int customerArticleId { get; set; }
        public IList<LoqaFilialBestand> stores { get; set; }
    }
}

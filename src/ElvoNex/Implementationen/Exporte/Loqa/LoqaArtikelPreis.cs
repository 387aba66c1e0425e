/*
 * Prices for one article id, split into per-store lists of size prices.
 */
using System.Collections.Generic;

namespace ElvoNex.Implementationen.Exporte.Loqa
{
    public class LoqaArtikelPreis
    {
        public int customerArticleId { get; set; }
        public IList<LoqaFilialPreise> stores { get; set; }
    }
}

/*
 * Prices for one size id in a store: retail, target and recommended retail price, all decimal.
 */
namespace ElvoNex.Implementationen.Exporte.Loqa
{
    public class LoqaFilialArtikel
    {
        public long customerSizeId { get; set; }
        public decimal retailPrice { get; set; }
        public decimal targetPrice { get; set; }
        public decimal recommendedRetailPrice { get; set; }
    }
}

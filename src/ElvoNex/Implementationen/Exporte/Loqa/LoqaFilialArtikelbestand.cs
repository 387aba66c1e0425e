/*
 * Actual quantity on hand for one size id in a store.
 */
namespace ElvoNex.Implementationen.Exporte.Loqa
{
    public class LoqaFilialArtikelbestand
    {
        public long customerSizeId { get; set; }
        public int realQuantity { get; set; }
    }
}

/*
 * One size of an article: size id, sort position, display size, work size, label size and EAN.
 */
namespace ElvoNex.Implementationen.Exporte.Loqa
{
    public class LoqaAttributeSizes
    {
        public long sizeId { get; set; }
        public int sortId { get; set; }
        public string displaySize { get; set; }
        public int workSize { get; set; }
        public string labelSize { get; set; }
        public string ean { get; set; }
    }
}

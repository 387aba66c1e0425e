/*
 * Two flags carried with the stock and price data: article reset and store reset.
 */
namespace ElvoNex.Implementationen.Exporte.Loqa
{
    public class LoqaArtikelUpdateInformation
    {
        public bool articleReset { get; set; }
        public bool storeReset { get; set; }
    }
}

using System.Collections.Generic;

namespace ElvoNex.Implementationen.Exporte.Loqa
{
    public class LoqaPreisInformation
    {
        /// <summary>
        /// Price payload with its reset flags.
        /// </summary>
        public LoqaArtikelUpdateInformation priceUpdateInfo { get; set; }
        public IList<LoqaArtikelPreis> pricedata { get; set; }
    }
}

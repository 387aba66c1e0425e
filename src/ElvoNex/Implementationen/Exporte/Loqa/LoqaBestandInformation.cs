/*
 * Top level of the stock data: the reset flags plus one LoqaArtikelBestand per article.
 */
using System.Collections.Generic;

namespace ElvoNex.Implementationen.Exporte.Loqa
{
    public class LoqaBestandInformation
    {
        public LoqaArtikelUpdateInformation stockUpdateInfo { get; set; }
        public IList<LoqaArtikelBestand> stockdata { get; set; }
    }
}

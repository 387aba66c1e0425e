using System.Collections.Generic;

namespace ElvoNex.Implementationen.Exporte.Loqa
{
    /// <summary>
    /// Article master record for the export; per-size data including prices and stock is held in
    /// sizes.
    /// </summary>
    public class LoqaArtikel
    {
        /// <summary>
        /// eindeutige Artikel-Id
        /// </summary>
        public int articleId { get; set; }
        /// <summary>
        /// Artikel aktiv= TRUE, inaktiv = FALSE
        /// </summary>
        public bool active { get; set; }
        /// <summary>
        /// Artikel EAN 
        /// </summary>
        public string artNumber { get; set; }
        /// <summary>
        /// Hersteller-Artikelnummer
        /// </summary>
        public string artManufacturerArticleNo { get; set; }
        /// <summary>
        /// eindeutige Hersteller-Id (= Lieferanten-Nr ) 
        /// </summary>
        public int artManufacturerId { get; set; }
        /// <summary>
        /// eindeutige Beschaffungshaus-Id (= Lieferanten-Nr ) 
        /// </summary>
        public int artSupplierId { get; set; }
        /// <summary>
        /// Artikelname
        /// </summary>
        public string artDescription { get; set; }
        /// <summary>
        /// weitere Modell-Artikelbezeichnung
        /// </summary>
        public string artModel { get; set; }
        /// <summary>
        /// Artikel-Farbcode
        /// </summary>
        public string artColorCode { get; set; }
        /// <summary>
        /// Artikel-Farbklartext
        /// </summary>
        public string artColorName { get; set; }
        /// <summary>
        /// Markenbezeichnung
        /// </summary>
        public string artBrand { get; set; }
        /// <summary>
        /// Artikel-Material-Code/-Kombination
        /// </summary>
        public string artMaterial { get; set; }
        /// <summary>
        /// EAS Color-Code 
        /// </summary>
        public int artEasColor { get; set; }
        /// <summary>
        /// EAS Group-Code
        /// </summary>
        public int artEasGroup { get; set; }
        /// <summary>
        /// FEDAS Group-Code
        /// </summary>
        public int artFedasGroup { get; set; }
        /// <summary>
        /// BRINENEX Saison-Code
        /// </summary>
        public int artSeasonBrinenex { get; set; }
        /// <summary>
        /// Alle Größeninformationen zum aktuellen Artikel - einschliesslich Preise und Bestand (falls vorhanden)
        /// </summary>
        public List<LoqaAttributeSizes> sizes { get; set; }
    }
}

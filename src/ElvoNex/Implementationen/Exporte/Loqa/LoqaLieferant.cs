/*
 * Supplier master data for an update: two int ids, a short name, a GLN, and an address split into
 * country, city, postal code, street and house number, all held as strings. The class has no
 * validation or equality logic.
 */
namespace ElvoNex.Implementationen.Exporte.Loqa
{
    /// <summary>
    /// Struktur für ein Lieferantenupdate
    /// </summary>
    public class LoqaLieferant
    {
        public int customerSupplierId { get; set; }
        public int customerSupplierBrinenexId { get; set; }
        public string customerSupplierShortName { get; set; }
        public string customerSupplierGln { get; set; }
        public string customerSupplierCountry { get; set; }
        public string customerSupplierCity { get; set; }
        public string customerSupplierPostalCode { get; set; }
        public string customerSupplierStreet { get; set; }
        public string customerSupplierHouseNo { get; set; }
    }
}

namespace GlobaleDefinitionen
{
    /// <summary>
    /// Columns of a till (table kass), as filters name them.
    /// </summary>
    public class Kass
    {
        public byte kass_mandant { get; set; }
        public int kass_key_fili { get; set; }
        public byte kass_kasse { get; set; }
    }
}

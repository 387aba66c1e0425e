namespace GlobaleDefinitionen
{
    /// <summary>
    /// Columns of a payment line of a day report (table kalv), as filters name them.
    /// </summary>
    public class Kalv
    {
        public byte kalv_mandant { get; set; }
        public int kalv_key_fili { get; set; }
        public byte kalv_kasse { get; set; }
        public int kalv_key_kast { get; set; }
        public int kalv_posart { get; set; }
    }
}

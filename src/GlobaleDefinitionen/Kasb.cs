namespace GlobaleDefinitionen
{
    /// <summary>
    /// Columns of a day report of a till (table kasb), as filters name them.
    /// </summary>
    public class Kasb
    {
        public byte kasb_mandant { get; set; }
        public int kasb_key_fili { get; set; }
        public byte kasb_kasse { get; set; }
        public int kasb_key_kast { get; set; }
    }
}

namespace GlobaleDefinitionen
{
    /// <summary>
    /// Columns of a tax line of a day report (table kalu), as filters name them.
    /// </summary>
    public class Kalu
    {
        public byte kalu_mandant { get; set; }
        public int kalu_key_fili { get; set; }
        public byte kalu_kasse { get; set; }
        public int kalu_key_kast { get; set; }
    }
}

namespace GlobaleDefinitionen
{
    /// <summary>
    /// A selected day closing: branch, till and closing key.
    /// </summary>
    public class Tagesabschluss
    {
        public int Keyfili { get; set; }
        public byte Kasse { get; set; }
        public int KeyKast { get; set; }
    }
}

namespace GlobaleDefinitionen
{
    /// <summary>
    /// One error message with its optional number.
    /// </summary>
    public class Fehler
    {
        public string Fehlermeldung { get; set; }
        public FehlerNummer? Fehlernummer { get; set; }

        public override string ToString()
        {
            return Fehlermeldung;
        }
    }
}

namespace GlobaleDefinitionen
{
    /// <summary>
    /// Who calls and for which client: every service and mapper takes it.
    /// </summary>
    public class ServerParameter
    {
        public string UserId { get; set; }
        public byte Mandant { get; set; }
        public string Sprache { get; set; }
        public short Editor { get; set; }
        public string DbName { get; set; }
        public string Haendlerid { get; set; }
    }
}

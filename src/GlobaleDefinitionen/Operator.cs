namespace GlobaleDefinitionen
{
    /// <summary>
    /// The comparison of a filter criterion, as it stands in SQL; callers may also pass it as a
    /// string.
    /// </summary>
    public static class Operator
    {
        public const string Gleich = "=";
        public const string GroesserAls = ">";
        public const string GroesserGleich = ">=";
        public const string KleinerAls = "<";
        public const string KleinerGleich = "<=";
        public const string SelectIn = "IN";
    }
}

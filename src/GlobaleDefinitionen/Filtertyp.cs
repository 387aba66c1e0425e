namespace GlobaleDefinitionen
{
    /// <summary>
    /// How a filter criterion joins the one before it: Oder, Einzeln and CSharp join with OR,
    /// consecutive Gruppierung siblings form one OR block, every other kind joins with AND.
    /// </summary>
    public enum Filtertyp
    {
        Alle,
        AND,
        Und,
        Oder,
        Einzeln,
        Datenbank,
        Sql,
        Spalte,
        Where,
        CSharp,
        Datum,
        Logischer_Filter,
        Gruppierung
    }
}

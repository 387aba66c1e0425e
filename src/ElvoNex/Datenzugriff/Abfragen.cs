using System.Data;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Builds statement parameters for the configured provider; null becomes DBNull.
    /// </summary>
    public static class Abfragen
    {
        public static IDataParameter ErzeugeParameter(string name, object wert)
        {
            return DatenzugriffFabrik.Erzeuge<IDbZugriff>().ErzeugeParameter(name, wert);
        }
    }
}

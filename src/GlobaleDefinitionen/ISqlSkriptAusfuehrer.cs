/*
 * Contract that starts the SQL script run for the caller and returns a string.
 */
namespace GlobaleDefinitionen
{
    public interface ISqlSkriptAusfuehrer
    {
        string Starte(ServerParameter parameter);
    }
}

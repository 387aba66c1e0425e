/*
 * Contract that produces a CSV file as its parameter object describes and reports errors as a
 * FehlerObjekt.
 */
using ElvoNex.Datenzugriff;

namespace GlobaleDefinitionen
{
    public interface ISqlSkriptCsvDateiErzeuger
    {
        FehlerObjekt Erzeuge(ServerParameter serverParameter, SqlSkriptCsvDateiErzeugerParameter parameter);
    }
}

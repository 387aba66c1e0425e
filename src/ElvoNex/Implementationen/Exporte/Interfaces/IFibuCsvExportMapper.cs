/*
 * Contract that turns a Tagesbericht list into a string result wrapped in an Ergebnis.
 */
using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte.Interfaces
{
    public interface IFibuCsvExportMapper
    {
        Ergebnis<string> HoleTagesberichtExport(ServerParameter serverParameter, IList<Tagesbericht> listeTagesberichte);
    }
}

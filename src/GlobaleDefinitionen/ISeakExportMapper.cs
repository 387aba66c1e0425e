/*
 * Contract that gathers export data for a date, writes it to the named file, and reports errors.
 */
using System;

namespace GlobaleDefinitionen
{
    public interface ISeakExportMapper
    {
        FehlerObjekt ErmittelUndSchreibeDaten(ServerParameter serverParameter, string dateiname, DateTime exportDatum);
    }
}

/*
 * Declares an export data builder that either returns the rows, or fetches them and writes them to
 * a folder itself, returning errors.
 */
using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    public interface IExportdatenErsteller<T>
    {
        IList<T> ErstelleFuer(ServerParameter parameter, Exli export, Exlo startwerte);

        FehlerObjekt ErmittleUndSchreibeDatenFuer(ServerParameter parameter, Exli export, Exlo startwerte, string transferPfad);
    }
}

/*
 * Declares the plain and transfer inventory queries, each taking server parameters, filters and
 * one export definition.
 */
using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    public interface IExportdatenErmittler<T>
    {
        IList<T> ErmittleInventoryReportDatenFuer(ServerParameter serverParameter, IList<Filterkriterium> filter, Exli export);

        IList<T> ErmittleInventoryUmlagerungReportDatenFuer(ServerParameter serverParameter, IList<Filterkriterium> filter, Exli export);
    }
}

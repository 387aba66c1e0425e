/*
 * Declares a WCF service contract over Exps that adds a read returning an observable collection
 * and a save taking a SimbaExportKasse, a file name without path and an export date.
 */
using System.Collections.ObjectModel;

namespace GlobaleDefinitionen
{
    using System;
    using System.ServiceModel;
    using ElvoNex.Implementationen.Exporte;

    [ServiceContract]
    public interface IExpsService : IImplementation<Exps>
    {
        ObservableCollection<Exps> HoleLetzteExporte(ServerParameter serverParameter);
        
        void SpeichereNeuenExport(ServerParameter serverParameter, SimbaExportKasse exportKasse, string dateinameOhnePfad, DateTime exportDatum);
    }
}

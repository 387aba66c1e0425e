/*
 * WCF service contract for FibuKonto that inherits the IImplementation operations and adds two
 * operations over the selected Tagesabschluss entries: one returns an Ergebnis<bool>, the other
 * the matching accounts.
 */
using System.Collections.Generic;
using System.ServiceModel;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte.Interfaces
{
    [ServiceContract]
    public interface IFibuKontoService : IImplementation<FibuKonto>
    {
        [OperationContract]
        Ergebnis<bool> SindAlleKontenVollstaendigEingetragen(ServerParameter serverParameter, IList<Tagesabschluss> ausgewaehlteTagesberichte);

        [OperationContract]
        Ergebnis<IList<FibuKonto>> HoleAlleKontenFuerTagesberichte(ServerParameter serverParameter, IList<Tagesabschluss> ausgewaehlteTagesberichte);
    }
}

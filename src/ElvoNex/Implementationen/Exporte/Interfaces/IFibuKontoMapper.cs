/*
 * FibuKonto data mapper with four extra lookups, each taking server parameters and a
 * Filterkriterium list and returning a FibuKonto list. The signatures are identical, so which
 * accounts each one selects rests on the implementation's queries.
 */
using System.Collections.Generic;
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte.Interfaces
{
    public interface IFibuKontoMapper : IDatenMapper<FibuKonto>
    {
        IList<FibuKonto> ErmittleKostenstellenFuerTagesberichte(ServerParameter serverParameter, IList<Filterkriterium> filter);

        IList<FibuKonto> ErmittleKontenAusUmsatzsteuerTagesberichte(ServerParameter serverParameter, IList<Filterkriterium> filter);

        IList<FibuKonto> ErmittleKontenAusUmsatzTagesberichte(ServerParameter serverParameter, IList<Filterkriterium> filter);

        IList<FibuKonto> ErmittleKontenAusFreienZahlungsarten(ServerParameter serverParameter, IList<Filterkriterium> filter);
    }
}

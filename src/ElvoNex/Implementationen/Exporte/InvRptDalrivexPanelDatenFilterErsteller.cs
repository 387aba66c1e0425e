/*
 * Builds the filter for the inventory report panel data, which requires column bkor_budat to be
 * less than or equal to the given end of the period.
 */
using System;
using System.Collections.Generic;

using GlobaleDefinitionen;


namespace ElvoNex.Implementationen.Exporte
{
  public class InvRptDalrivexPanelDatenFilterErsteller
    : IExportdatenFilterErsteller<DalrivexPanelDaten>
  {
    public List<Filterkriterium> ErstelleFilterFuer(DateTime zeitraumBis)
    {
      return Filterkriterium.FilterkriterienFuer(Filtertyp.Spalte, Operator.KleinerGleich, "bkor_budat", zeitraumBis);
    }
  }
}

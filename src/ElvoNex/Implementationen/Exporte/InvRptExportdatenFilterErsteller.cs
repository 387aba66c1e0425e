/*
 * Supplies the inventory report filters for export data. Both overloads return a new, empty list,
 * so callers get no criteria and can add to the list without affecting later calls.
 */
using System;
using System.Collections.Generic;

using GlobaleDefinitionen;


namespace ElvoNex.Implementationen.Exporte
{
  public class InvRptExportdatenFilterErsteller
    : IExportdatenFilterErsteller<ExportAuswertungsdaten>
  {
    public List<Filterkriterium> ErstelleFilterFuer(ServerParameter parameter, string filterOperator, int bkorNummerBis)
    {
      return new List<Filterkriterium>();
    }

    public List<Filterkriterium> ErstelleFilterFuer(DateTime zeitraumBis)
    {
      return new List<Filterkriterium>();
    }
  }
}

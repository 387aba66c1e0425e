/*
 * Supplies filters for export data. The parameter-based overload restricts column bkor_nummer with
 * the caller's operator and upper number, while the date overload returns an empty list.
 */
using System;
using System.Collections.Generic;

using GlobaleDefinitionen;


namespace ElvoNex.Implementationen.Exporte
{
  public class InvURptExportdatenFilterErsteller
    : IExportdatenFilterErsteller<ExportAuswertungsdaten>
  {
    public List<Filterkriterium> ErstelleFilterFuer(ServerParameter parameter, string filterOperator, int bkorNummerBis)
    {
      // The operator text is used as given; for example "<=" with 500 yields the single criterion
      // bkor_nummer <= 500.
      return new List<Filterkriterium>
               {
                 new Filterkriterium
                   {
                     Filtertyp = Filtertyp.Spalte,
                     Operator = filterOperator,
                     Tabellenfeld = "bkor_nummer",
                     Wert = bkorNummerBis
                   }
               };
    }

    public List<Filterkriterium> ErstelleFilterFuer(DateTime zeitraumBis)
    {
      return new List<Filterkriterium>();
    }
  }
}

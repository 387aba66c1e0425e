/*
 * Produces DalrivexPanel inventory report data. It builds a filter from the end of the export
 * period in the start values. It then hands that filter, with the export record and transfer path,
 * to the DalrivexPanel data fetcher, which fetches and writes the data.
 */
using System.Collections.Generic;
using ElvoNex.Implementationen.Exporte.Implementationen;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte.DalrivexPanel.InventoryReport
{
  public class ExportdatenErsteller : ExportdatenErstellerBasis<DalrivexPanelDaten>
  {
    /// <summary>
    /// The default wiring takes the filter creator registered in the export factory under the key
    /// "InvRpt".
    /// </summary>
    public ExportdatenErsteller() : this(new ExportDalrivexPanelDatenErmittler(),
                                         Fabriken.ExportFabrik().Erzeuge<IExportdatenFilterErsteller<DalrivexPanelDaten>>("InvRpt"))
    {
    }

    public ExportdatenErsteller(IExportDalrivexPanelDatenErmittler            exportdatenErmittler,
                                IExportdatenFilterErsteller<DalrivexPanelDaten> exportdatenFilterErsteller)
      : base(exportdatenErmittler, exportdatenFilterErsteller)
    {
    }

    protected override IList<DalrivexPanelDaten> _ErmittleDatenFuer(ServerParameter parameter, List<Filterkriterium> filter, string exliExportgruppe)
    {
      // The group passed in is ignored; the DalrivexPanel group is always used.
      return _DatenErmittler.ErmittleInventoryReportDatenFuer(parameter, filter, new Exli{exli_exportgruppe = ExportGruppen.DalrivexPanel.ToString()});
    }

    protected override List<Filterkriterium> _ErstelleFilterFuer(ServerParameter parameter, Exlo startwerte)
    {
      // Unlike the base filter, only the period end exlo_zeitraum_bis is used; neither the server
      // parameters nor the booking number range take part.
      return _ExportdatenFilterErsteller.ErstelleFilterFuer(startwerte.exlo_zeitraum_bis);
    }

    /// <summary>
    /// Overrides the base method, which only returns an empty error object, so that inventory data
    /// is actually fetched and written; the error object the fetcher returns is passed back
    /// unchanged.
    /// </summary>
    public override FehlerObjekt ErmittleUndSchreibeDatenFuer(ServerParameter parameter, Exli export, Exlo startwerte,
                                                              string          transferPfad)
    {
      List<Filterkriterium> filter = _ErstelleFilterFuer(parameter, startwerte);

      return _ErmittleUndSchreibeDatenFuer(parameter, filter, export, transferPfad);
    }

    private FehlerObjekt _ErmittleUndSchreibeDatenFuer(ServerParameter parameter, List<Filterkriterium> filter, Exli export,
                                                       string          transferPfad)
    {
      // The cast succeeds because both constructors accept only IExportDalrivexPanelDatenErmittler.
      return ((IExportDalrivexPanelDatenErmittler) _DatenErmittler).ErmittleUndSchreibeInventoryReportDatenFuer(parameter, filter, export, transferPfad);
    }
  }
}

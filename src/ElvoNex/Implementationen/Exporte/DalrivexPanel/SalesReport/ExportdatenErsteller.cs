/*
 * Creates the filter for the DalrivexPanel sales report and has the data fetcher fetch and write
 * the data. Until the option numbered _OptionFurniturenBereitsVollstaendigExportiert holds "1",
 * the filter comes from the sales-report-specific filter creator and includes complete fixtures.
 * Once the option holds "1", a standard filter on booking number and document date is used
 * instead. After a write without error, the option is created or updated through the option
 * service, so later runs switch to the standard filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElvoNex.Tools;
using GlobaleDefinitionen;
using Implementationen;
using OptiImplementation = Implementationen.OptiImplementation;

namespace ElvoNex.Implementationen.Exporte.DalrivexPanel.SalesReport
{
  public class ExportdatenErsteller : ExportdatenErstellerBasis<DalrivexPanelDaten>
  {
    /// <summary>
    /// Option number under which the completed full fixture export is stored and looked up.
    /// </summary>
    protected const int _OptionFurniturenBereitsVollstaendigExportiert = 5151;

    protected readonly IExportDalrivexPanelDatenErmittler _ExportdatenErmittler;
    private readonly IOptiService                     _OptiService;

    /// <summary>
    /// Row found by the most recent _FurniturenBereitsVollstaendigExportiert call, or null when
    /// none exists. _SetzeOptionVollstaendigerExport relies on it to choose between creating and
    /// updating, so a check must run before each save.
    /// </summary>
    private Opti _OptionVollstaendigExport;

    public ExportdatenErsteller()
      : this(new ExportDalrivexPanelDatenErmittler(),
             Fabriken.ExportFabrik().Erzeuge<IExportdatenFilterErsteller<DalrivexPanelDaten>>("SlsRpt"),
             new OptiImplementation())
    {
    }

    /// <summary>
    /// Supplies the time written to opti_editdat; as an internal field it can be replaced with a
    /// fixed time.
    /// </summary>
    internal Func<DateTime> _AktuellesDatum = () => DateTime.Now;

    public ExportdatenErsteller(IExportDalrivexPanelDatenErmittler exportdatenErmittler,
                                IExportdatenFilterErsteller<DalrivexPanelDaten> exportdatenFilterErsteller,
                                IOptiService optiService)
      : base(exportdatenErmittler, exportdatenFilterErsteller)
    {
      _ExportdatenErmittler = exportdatenErmittler;
      _OptiService = optiService;
    }

    protected override List<Filterkriterium> _ErstelleFilterFuer(ServerParameter parameter, Exlo startwerte)
    {
      // The check also refreshes _OptionVollstaendigExport as a side effect.
      if (_FurniturenBereitsVollstaendigExportiert(parameter))
      {
        return _ErstelleStandardFilterFuer(parameter, startwerte);
      }

      return _ErstelleFilterInklVollstaendigerFurnituren(parameter, startwerte);
    }

    /// <summary>
    /// Noetig wenn die AP die Datenbasis (Belegdatum) veraendert haben.
    /// Dann muss auch danach nach Belegdatum gefiltert werden.
    /// </summary>
    private List<Filterkriterium> _ErstelleStandardFilterFuer(ServerParameter parameter, Exlo startwerte)
    {
      // Only booking numbers greater than exlo_bkor_nummer_bis from the start values are selected.
      var filter = _ExportdatenFilterErsteller.ErstelleFilterFuer(parameter, Operator.GroesserAls, startwerte.exlo_bkor_nummer_bis);

      filter.Add(Filterkriterium.FilterkriteriumFuer(Filtertyp.Where, Operator.GroesserAls, "bkor_budat", startwerte.exlo_zeitraum_von));

      return filter;
    }

    private List<Filterkriterium> _ErstelleFilterInklVollstaendigerFurnituren(ServerParameter parameter, Exlo startwerte)
    {
      var moeglicherDalrivexSlsRptFilter = _ExportdatenFilterErsteller as ISlsRptDalrivexPanelDatenFilterErsteller;
      // The full fixture filter needs the sales-report-specific interface. Any other filter
      // creator makes this throw, but only while the option is not yet "1".
      if (moeglicherDalrivexSlsRptFilter == null) throw new InvalidCastException();

      return moeglicherDalrivexSlsRptFilter.ErstelleFilterInklVollstaendigerFurnituren(parameter, startwerte.exlo_bkor_nummer_bis);
    }

    private bool _FurniturenBereitsVollstaendigExportiert(ServerParameter parameter)
    {
      var suchOption =
        Filterkriterium.FilterkriterienFuer<Opti>(Filtertyp.Where,
                                                   Operator.Gleich,
                                                   o => o.opti_option,
                                                   _OptionFurniturenBereitsVollstaendigExportiert);

      // Takes the first matching row; with no row the result is null and the method returns false.
      _OptionVollstaendigExport = _OptiService.HoleAlleFuerFilter(parameter, suchOption).FirstOrDefault();

      // Any value other than "1" counts as not yet exported, so an existing row holding "0" is
      // later updated rather than recreated.
      return _OptionVollstaendigExport != null && _OptionVollstaendigExport.opti_wert.Equals("1");
    }

    private void _SetzeOptionVollstaendigerExport(ServerParameter parameter)
    {
      if (_OptionVollstaendigExport == null)
      {
        _ErstelleNeueOptionVollstaendigExport();
      }
      else
      {
        _AktualisiereOptionVollstaendigExport();
      }

      // The same call stores both new and changed rows, with Status set to Neu or Geaendert above.
      var err = _OptiService.SpeichereNeueOption(parameter, _OptionVollstaendigExport);

      // A failed save is only logged and never reaches the caller. The export still returns its
      // own result, and the next run uses the full fixture filter again.
      if (err.HatFehler())
      {
        LogSchreiber.SchreibeLogEintrag(LogLevel.Fehler,
                                        _ErmittleFehlertextAus(err),
                                        parameter.UserId,
                                        "DalrivexSlsRpt-ExportdatenErsteller");
      }
    }

    private string _ErmittleFehlertextAus(FehlerObjekt fehler)
    {
      // Prefers the display text and falls back to ToString when that text is null or empty.
      return string.IsNullOrEmpty(fehler.Anzeigetext()) ? fehler.ToString() : fehler.Anzeigetext();
    }

    private void _ErstelleNeueOptionVollstaendigExport()
    {
      // Creates a new system-wide row with an empty PC name and the value "1", marked Neu.
      _OptionVollstaendigExport = new Opti
                                    {
                                      opti_option        = _OptionFurniturenBereitsVollstaendigExportiert,
                                      opti_pcname        = string.Empty,
                                      opti_bezeichnung   = "DalrivexPanel-SlsRpt - Vollstaendiger Export von Furnituren durchgefuehrt",
                                      opti_typ           = "L",
                                      opti_wert          = "1",
                                      opti_systemweit    = true,
                                      opti_editdat       = _AktuellesDatum(),
                                      Status             = ElementStatus.Neu
                                    };
    }

    private void _AktualisiereOptionVollstaendigExport()
    {
      _OptionVollstaendigExport.opti_wert = "1";
      _OptionVollstaendigExport.opti_editdat = _AktuellesDatum();
      _OptionVollstaendigExport.Status = ElementStatus.Geaendert;
    }

    /// <summary>
    /// Returns an empty list, so the inherited ErstelleFuer yields no rows for the sales report;
    /// its data only flows through ErmittleUndSchreibeDatenFuer.
    /// </summary>
    protected override IList<DalrivexPanelDaten> _ErmittleDatenFuer(ServerParameter parameter, List<Filterkriterium> filter, string exliExportgruppe)
    {
      return new List<DalrivexPanelDaten>();
    }

    public override FehlerObjekt ErmittleUndSchreibeDatenFuer(ServerParameter parameter, Exli export, Exlo startwerte,
                                                              string          transferPfad)
    {
      List<Filterkriterium> filter = _ErstelleFilterFuer(parameter, startwerte);

      var fehler = _ErmittleUndSchreibeDatenFuer(parameter, filter, export, transferPfad);

      // The full export is only remembered once its data has been written without error.
      if (!fehler.HatFehler() && !_FurniturenBereitsVollstaendigExportiert(parameter))
      {
        // The check in the condition has just reloaded _OptionVollstaendigExport, so the save
        // works on the current row.
        _SetzeOptionVollstaendigerExport(parameter);
      }

      return fehler;
    }

    private FehlerObjekt _ErmittleUndSchreibeDatenFuer(ServerParameter parameter, List<Filterkriterium> filter, Exli export,
                                                       string          transferPfad)
    {
      // Uses the typed field kept by this class, so no cast of the base class fetcher is needed.
      return _ExportdatenErmittler.ErmittleUndSchreibeSalesReportDatenFuer(parameter,
                                                                           filter,
                                                                           export,
                                                                           transferPfad);
    }
  }
}

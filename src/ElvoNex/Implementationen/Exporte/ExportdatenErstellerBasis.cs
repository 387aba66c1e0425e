/*
 * Base for export data creators that combines a data fetcher with a filter creator. ErstelleFuer
 * first builds the filter from the start values, then passes it and the export group to the
 * subclass's _ErmittleDatenFuer. Subclasses may replace the filter step or the combined
 * fetch-and-write step.
 */
using System.Collections.Generic;
using GlobaleDefinitionen;
using JetBrains.Annotations;

namespace ElvoNex.Implementationen.Exporte
{
  [PublicAPI]
  public abstract class ExportdatenErstellerBasis<T> : IExportdatenErsteller<T>
  {
    /// <summary>
    /// ERmittlungsimpl.
    /// </summary>
    protected readonly IExportdatenErmittler<T> _DatenErmittler;

    protected readonly IExportdatenFilterErsteller<T> _ExportdatenFilterErsteller;

    protected ExportdatenErstellerBasis(IExportdatenErmittler<T> exportdatenErmittler, IExportdatenFilterErsteller<T> exportdatenFilterErsteller)
    {
      _DatenErmittler = exportdatenErmittler;
      _ExportdatenFilterErsteller = exportdatenFilterErsteller;
    }

    protected abstract IList<T> _ErmittleDatenFuer(ServerParameter parameter, List<Filterkriterium> filter, string exliExportgruppe);

    public virtual IList<T> ErstelleFuer(ServerParameter parameter, Exli export, Exlo startwerte)
    {
      List<Filterkriterium> filter = _ErstelleFilterFuer(parameter, startwerte);

      return _ErmittleDatenFuer(parameter, filter, export.exli_exportgruppe);
    }

    protected virtual List<Filterkriterium> _ErstelleFilterFuer(ServerParameter parameter, Exlo startwerte)
    {
      // The default filter selects booking numbers greater than exlo_bkor_nummer_bis from the
      // start values.
      return _ExportdatenFilterErsteller.ErstelleFilterFuer(parameter, Operator.GroesserAls, startwerte.exlo_bkor_nummer_bis);
    }

    public virtual FehlerObjekt ErmittleUndSchreibeDatenFuer(ServerParameter parameter, Exli export, Exlo startwerte,
                                                             string          transferPfad)
    {
      // The default writes nothing and returns a new, empty FehlerObjekt.
      return new FehlerObjekt();
    }
  }
}

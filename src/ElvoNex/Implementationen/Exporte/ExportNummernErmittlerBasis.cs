/*
 * Supplies message and file numbers for exports from an export log row (Exlo) fetched through
 * IExloService. The row is looked up either by supplier GLN and export group or by export type and
 * group. Each public method stores the group, checks its arguments, loads or reuses the cached
 * row, and reads a number from it. The row stays cached in _Exlo for the lifetime of the instance:
 * the GLN path reloads it only when supplier or group differ, while the export type path never
 * reloads once a row is held. A missing row is replaced by an empty Exlo.
 */
using ElvoNex.Implementationen.Edifact;
using GlobaleDefinitionen;
using JetBrains.Annotations;

namespace ElvoNex.Implementationen.Exporte
{
  [PublicAPI]
  public class ExportNummernErmittlerBasis : IExportNummernErmittler
  {
    private readonly IExloService _ExloImplementation;
    /// <summary>
    /// Cached row shared by all four public methods; nothing in this class writes numbers back to
    /// it.
    /// </summary>
    private Exlo                  _Exlo;
    /// <summary>
    /// Overwritten by every public call and compared against the cached row on the GLN path.
    /// </summary>
    protected string              _Exportgruppe;

    public ExportNummernErmittlerBasis(IExloService exloImplementation)
    {
      _ExloImplementation = exloImplementation;
    }

    #region Implementation of IExportNummernErmittler

    /// <summary>
    /// Returns the stored message number as is, without adding one.
    /// </summary>
    public int ErmittleLetzteNachrichtenNrFuerGln(ServerParameter serverParameter, string lieferantenGln,
                                                  string          exportGruppe)
    {
      _Exportgruppe = exportGruppe;
      _PruefeParameterGln(serverParameter, lieferantenGln);
      _ErmittleExportLogFuerGln(serverParameter, lieferantenGln);

      return _ErmittleLetzteNachrichtenNr();
    }

    public int ErmittleLetzteNachrichtenNrFuerExportTyp(ServerParameter serverParameter, string exportTyp,
                                                        string          exportGruppe)
    {
      _Exportgruppe = exportGruppe;
      _PruefeParameterExportTyp(serverParameter, exportTyp);
      _ErmittleExportLogFuerExportTyp(serverParameter, exportTyp, exportGruppe);

      return _ErmittleLetzteNachrichtenNr();
    }

    /// <summary>
    /// Returns the stored file number plus one. Since the cached row is never changed here,
    /// repeated calls on one instance return the same number until a new row is loaded.
    /// </summary>
    public int ErmittleNaechsteDateiNrFuerGln(ServerParameter serverParameter, string lieferantenGln,
                                              string          exportGruppe)
    {
      _Exportgruppe = exportGruppe;
      _PruefeParameterGln(serverParameter, lieferantenGln);
      _ErmittleExportLogFuerGln(serverParameter, lieferantenGln);

      return _ErmittleNaechsteDateiNr();
    }

    public int ErmittleNaechsteDateiNrFuerExportTyp(ServerParameter serverParameter, string exportTyp, string exportGruppe)
    {
      _Exportgruppe = exportGruppe;
      _PruefeParameterExportTyp(serverParameter, exportTyp);
      _ErmittleExportLogFuerExportTyp(serverParameter, exportTyp, exportGruppe);

      return _ErmittleNaechsteDateiNr();
    }

    #endregion

    private bool _IstDieRichtigeExloSchonVorhanden(string lieferantenGln)
    {
      // Static string.Equals compares ordinally and accepts nulls, so a row without a supplier or
      // group simply fails to match.
      return _IstDieRichtigeExloSchonVorhanden() && string.Equals(_Exlo.exlo_lieferant, lieferantenGln) && string.Equals(_Exlo.exlo_exportgruppe, _Exportgruppe);
    }

    private bool _IstDieRichtigeExloSchonVorhanden()
    {
      return _Exlo != null;
    }

    private void _PruefeParameterGln(ServerParameter serverParameter, string lieferantenGln)
    {
      if (serverParameter == null)
      {
        throw new System.ArgumentNullException(nameof(serverParameter));
      }

      // Whitespace-only values are rejected too, with ArgumentNullException rather than
      // ArgumentException.
      if (string.IsNullOrWhiteSpace(lieferantenGln))
      {
        throw new System.ArgumentNullException(nameof(lieferantenGln));
      }
    }

    private static void _PruefeParameterExportTyp(ServerParameter serverParameter, string exportTyp)
    {
      if (serverParameter == null)
      {
        throw new System.ArgumentNullException(nameof(serverParameter));
      }

      if (string.IsNullOrWhiteSpace(exportTyp))
      {
        throw new System.ArgumentNullException(nameof(exportTyp));
      }
    }

    private void _ErmittleExportLogFuerGln(ServerParameter serverParameter, string lieferantenGln)
    {
      // The cached log is reused only while the supplier GLN and the export group match, so a
      // different GLN or group triggers a fresh lookup.
      if (_IstDieRichtigeExloSchonVorhanden(lieferantenGln)) return;

      _Exlo = _ExloImplementation.ErmittleDateiUndNachrichtenNrFuerGlnUndGruppe(serverParameter, lieferantenGln, _Exportgruppe)
              ?? new Exlo();
    }

    private void _ErmittleExportLogFuerExportTyp(ServerParameter serverParameter, string exportTyp, string exportGruppe)
    {
      // Any cached row is reused, whatever export type or group it was loaded for.
      if (_IstDieRichtigeExloSchonVorhanden()) return;

      _Exlo = _ExloImplementation.ErmittleDateiUndNachrichtenNrFuerExportTyp(serverParameter, exportTyp, exportGruppe)
              ?? new Exlo();
    }

    private int _ErmittleLetzteNachrichtenNr()
    {
      return _Exlo == null ? 0 : _Exlo.exlo_nachrichtennr;
    }

    private int _ErmittleNaechsteDateiNr()
    {
      // For example, a stored exlo_dateinr of 41 gives 42.
      return _Exlo == null ? 1 : _Exlo.exlo_dateinr + 1;
    }
  }
}

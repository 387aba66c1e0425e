using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact
{
    /// <summary>
    /// The export log: where the last export of a type, group or supplier ended.
    /// </summary>
    public interface IExloService
    {
        Exlo ErmittleExportStartwerte(ServerParameter parameter, string exporttyp, string exportgruppe, string lieferantenGln = null);

        Exlo ErmittleDateiUndNachrichtenNrFuerExportTyp(ServerParameter parameter, string exporttyp, string exportgruppe);

        Exlo ErmittleDateiUndNachrichtenNrFuerGlnUndGruppe(ServerParameter parameter, string lieferantenGln, string exportgruppe);

        FehlerObjekt Speichere(ServerParameter parameter, Exlo exlo);
    }
}

/*
 * Declares lookups of the last message number and the next file number. Each lookup is keyed
 * either by supplier GLN or by export type, and always within one export group.
 */
namespace GlobaleDefinitionen
{
    public interface IExportNummernErmittler
    {
        int ErmittleLetzteNachrichtenNrFuerGln(ServerParameter serverParameter, string lieferantenGln, string exportGruppe);

        int ErmittleLetzteNachrichtenNrFuerExportTyp(ServerParameter serverParameter, string exportTyp, string exportGruppe);

        int ErmittleNaechsteDateiNrFuerGln(ServerParameter serverParameter, string lieferantenGln, string exportGruppe);

        int ErmittleNaechsteDateiNrFuerExportTyp(ServerParameter serverParameter, string exportTyp, string exportGruppe);
    }
}

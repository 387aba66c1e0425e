/*
 * Contract of DateiHochlader: set EdemEdem and the cleanup flags, call an upload, then read Fehler
 * for the problems of that call.
 */
using GlobaleDefinitionen;

namespace Implementationen.EDI
{
    public interface IDateiHochlader
    {
        bool DateiVerschieben { get; set; }
        bool DateiLoeschen { get; set; }
        decimal EdemEdem { get; set; }
        FehlerListe Fehler { get; }
        void LadeDateiHoch(ServerParameter serverParameter, string datei, bool ueberschreiben);
        void LadeBildAufDenFtp(ServerParameter serverParameter, string dateiname);
    }
}

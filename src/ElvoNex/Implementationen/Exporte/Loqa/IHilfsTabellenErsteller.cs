/*
 * Contract for a named database table that is created and filled from a last-run date, reporting
 * errors, and later deleted.
 */
using System;
using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte.Loqa
{
    public interface IHilfsTabellenErsteller
    {
        string Tabellenname { get; }

        FehlerObjekt ErstelleDatenbankTabelleUndFuelle(ServerParameter serverParameter, DateTime letzteAusfuehrung);

        void LoescheDatenbankTabelle(ServerParameter serverParameter);
    }
}

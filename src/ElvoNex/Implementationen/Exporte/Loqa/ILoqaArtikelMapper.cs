/*
 * Contract with two lookups: LoqaArtikel entries read through a table name, and string identifiers
 * selected by a last-run date.
 */
using System;
using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte.Loqa
{
    public interface ILoqaArtikelMapper
    {
        IList<LoqaArtikel> ErmittleArtikelstammdaten(ServerParameter serverparameter, string tabellenname);

        IList<string> ErmittleGeloeschteArtikel(ServerParameter serverparameter, DateTime letzteAusfuehrung);
    }
}

/*
 * Contract returning LoqaArtikelPreis entries for the server parameters from the named table.
 */
using System;
using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte.Loqa
{
    public interface ILoqaArtikelPreisMapper
    {
        IList<LoqaArtikelPreis> ErmittleArtikelPreise(ServerParameter serverparameter, string tabellenname);
    }
}

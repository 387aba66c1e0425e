/*
 * Contract returning LoqaArtikelBestand entries for the server parameters and a last-run date.
 */
using System;
using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte.Loqa
{
    public interface ILoqaArtikelBestandMapper
    {
        IList<LoqaArtikelBestand> ErmittleArtikelbestaende(ServerParameter serverparameter, DateTime datumLetzteAusfuehrung);
    }
}

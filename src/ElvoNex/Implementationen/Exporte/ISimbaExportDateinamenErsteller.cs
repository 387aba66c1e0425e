/*
 * Contract that derives a string from a SimbaExportKasse and a decimal value.
 */
using System;
using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte
{
    public interface ISimbaExportDateinamenErsteller
    {
        string Erstelle(SimbaExportKasse exportKasse, decimal filiFili);
    }
}

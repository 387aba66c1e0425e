/*
 * Declares the check whether an export should run, given its last send date and file number.
 */
using System;

namespace GlobaleDefinitionen
{
    public interface IAusfuehrungsPruefer
    {
        bool SollExportErstelltWerden(Exli export, DateTime letztesSendedatum, int letzteDateiNr);
    }
}

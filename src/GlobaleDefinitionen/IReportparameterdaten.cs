/*
 * Declares two settable report parameters: an integer BkorNummer and a booking date.
 */
using System;

namespace GlobaleDefinitionen
{
    public interface IReportparameterdaten
    {
        int BkorNummer { get; set; }
        DateTime BuchungsDatum { get; set; }
    }
}

using System;
using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// Builds the booking filter of a report. A report without a booking-number or back-days
    /// filter gets none.
    /// </summary>
    public interface IExportdatenFilterErsteller<T>
    {
        List<Filterkriterium> ErstelleFilterFuer(DateTime zeitraumBis);

        List<Filterkriterium> ErstelleFilterFuer(ServerParameter parameter, string filterOperator, int bkorNummerBis)
        {
            return new List<Filterkriterium>();
        }

        List<Filterkriterium> ErstelleFilterFuerZurueckliegendeTage(ServerParameter parameter, IList<T> daten, int bkorNummerBis, DateTime exloZeitraumBis)
        {
            return new List<Filterkriterium>();
        }
    }
}

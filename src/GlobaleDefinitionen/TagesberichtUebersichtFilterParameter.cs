using System;
using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// Filter of the day report list: date range, branch and till (null or 0 for all), and further
    /// criteria.
    /// </summary>
    public class TagesberichtUebersichtFilterParameter
    {
        public DateTime Von { get; set; }
        public DateTime Bis { get; set; }
        public int? KeyFili { get; set; }
        public int? KassenNr { get; set; }
        public IList<Filterkriterium> SubFilter { get; set; }
    }
}

/*
 * Builds the filter lists used to load sales report export data. The first overload limits rows to
 * a booking number bound with an operator chosen by the caller. The second narrows a reload to
 * exactly the branch, manufacturer and calendar days already present in the given data. The
 * overload taking only a date adds no filter. The result is a tree of Filterkriterium objects in
 * which each Gruppierung node holds a nested list in FilterListe.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte
{
    public class SlsRptExportdatenFilterErsteller : IExportdatenFilterErsteller<ExportAuswertungsdaten>
    {
        /// <summary>
        /// Ignores parameter; the single criterion compares bkor_nummer with bkorNummerBis using
        /// whatever operator is passed in.
        /// </summary>
        public List<Filterkriterium> ErstelleFilterFuer(ServerParameter parameter, string filterOperator, int bkorNummerBis)
        {
            return new List<Filterkriterium>
            {
                new Filterkriterium()
                {
                    Filtertyp = Filtertyp.Datenbank,
                    Operator = filterOperator,
                    Tabellenfeld = "bkor_nummer",
                    Wert = bkorNummerBis
                }
            };
        }

        public List<Filterkriterium> ErstelleFilterFuerZurueckliegendeTage(ServerParameter parameter, 
            IList<ExportAuswertungsdaten> daten, int bkorNummerBis, DateTime exloZeitraumBis)
        {
            // Null data yields an empty list rather than an exception.
            if (daten == null)
            {
                return new List<Filterkriterium>();
            }

            var filterAnd = new List<Filterkriterium>();
            // Drops bookings after the day of exloZeitraumBis, then keeps one representative
            // booking per branch, manufacturer and calendar day.
            var buchungstage = daten.Where(x => x.BuchungsDatum.Date <= exloZeitraumBis.Date)
                .GroupBy(x => new
                {
                    x.GlnFiliale,
                    x.GlnHersteller,
                    x.BuchungsDatum.Date
                }).Select(x => x.First()).ToList();
            // Reduces those day representatives to one per branch and manufacturer pair, while
            // buchungstage stays available for the inner loop over days.
            var filialHerstellerPaare = buchungstage
                .GroupBy(x => new
                {
                    x.GlnFiliale,
                    x.GlnHersteller
                }).Select(x => x.First()).ToList();

            foreach (var paar in filialHerstellerPaare)
            {
                var glnFiliale = paar.GlnFiliale;
                var glnHersteller = paar.GlnHersteller;
                // Each pair gets fixed branch, supplier and booking number bounds plus, appended
                // below, one nested group holding its days.
                var filterFilialHersteller = new List<Filterkriterium>
                    {
                        new Filterkriterium
                        {
                            Filtertyp = Filtertyp.Datenbank,
                            Operator = Operator.Gleich,
                            Tabellenfeld = "fili_ilnummer",
                            Wert = glnFiliale
                        },
                        new Filterkriterium
                        {
                            Filtertyp = Filtertyp.Datenbank,
                            Operator = Operator.Gleich,
                            Tabellenfeld = "exzl_lieferant",
                            Wert = glnHersteller
                        },
                        new Filterkriterium
                        {
                            Filtertyp = Filtertyp.Datenbank,
                            Operator = Operator.KleinerGleich,
                            Tabellenfeld = "bkor_nummer",
                            Wert = bkorNummerBis
                        }
                    };
                var filterOrTage = new List<Filterkriterium>();
                // Selects this pair's days from buchungstage; with branch A and manufacturer M
                // booked on two different days, two day groups result.
                bool GehoertZumPaar(ExportAuswertungsdaten x) => x.GlnFiliale.Equals(glnFiliale) && x.GlnHersteller.Equals(glnHersteller);
                foreach (var buchungstag in buchungstage.Where(GehoertZumPaar))
                {
                    var filterAndTage = new List<Filterkriterium>
                    {
                        new Filterkriterium
                        {
                            // A day is the half-open range from midnight up to but excluding the
                            // next midnight, so a booking at any time on that day matches.
                            Filtertyp = Filtertyp.Datenbank,
                            Operator = Operator.GroesserGleich,
                            Tabellenfeld = "bkor_budat",
                            Wert = buchungstag.BuchungsDatum.Date
                        },
                        new Filterkriterium
                        {
                            Filtertyp = Filtertyp.Datenbank,
                            Operator = Operator.KleinerAls,
                            Tabellenfeld = "bkor_budat",
                            Wert = buchungstag.BuchungsDatum.Date.AddDays(1)
                        }
                    };
                    filterOrTage.Add(new Filterkriterium
                    {
                        FilterListe = filterAndTage,
                        Filtertyp = Filtertyp.Gruppierung
                    });
                }

                filterFilialHersteller.Add(new Filterkriterium
                {
                    FilterListe = filterOrTage,
                    Filtertyp = Filtertyp.Gruppierung
                });
                // Each completed pair group becomes one entry of the outer list.
                filterAnd.Add(new Filterkriterium
                {
                    FilterListe = filterFilialHersteller,
                    Filtertyp = Filtertyp.Gruppierung
                });
            }

            // With no pairs, for example when every booking lies after exloZeitraumBis, the empty
            // list is returned instead of an empty group.
            if (filterAnd.Count.Equals(0))
            {
                return filterAnd;
            }

            // Every pair group is wrapped in a single outer grouping.
            return new List<Filterkriterium>
            {
                new Filterkriterium
                {
                    FilterListe = filterAnd,
                    Filtertyp = Filtertyp.Gruppierung
                }
            };
        }

        /// <summary>
        /// Returns no criteria, whatever date is passed.
        /// </summary>
        public List<Filterkriterium> ErstelleFilterFuer(DateTime zeitraumBis)
        {
            return new List<Filterkriterium>();
        }
    }
}

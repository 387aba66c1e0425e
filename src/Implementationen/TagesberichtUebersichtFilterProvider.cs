/*
 * Turns a TagesberichtUebersichtFilterParameter into a flat list of Filterkriterium entries on
 * kasb columns. ErstelleFilterFuer first validates the input. It then appends optional equality
 * filters for key_fili and Kasse, a mandatory nested date-range group and an optional group
 * holding the caller's sub-filters. Each step appends to a list kept in an instance field. Because
 * the parameters and the list live in fields, one provider instance must not build two filter
 * lists at the same time.
 */
using GlobaleDefinitionen;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Implementationen
{
    public class TagesberichtUebersichtFilterProvider : ITagesberichtUebersichtFilterProvider
    {
        #region Private Felder
        private TagesberichtUebersichtFilterParameter _FilterParameter;
        private List<Filterkriterium> _Filter;
        #endregion

        #region ITagesberichtUebersichtFilterProvider Member
        /// <summary>
        /// The order of calls matters: _PruefeParameter must set _FilterParameter, and
        /// _InitialisiereFilter must create a fresh list, before any builder step runs.
        /// </summary>
        public IList<Filterkriterium> ErstelleFilterFuer(ServerParameter serverParameter, TagesberichtUebersichtFilterParameter filterParameter, IList<string> listeVerwendeteWarengruppen)
        {
            _PruefeParameter(filterParameter);
            _InitialisiereFilter();
            _ErzeugeFilialeFilter();
            _ErzeugeKasseFilter();
            _ErstelleDatumFilter();
            _ErzeugeSubFilterFuerDruck();

            return _Filter;
        }
        #endregion

        #region Private Methoden
        private void _PruefeParameter(TagesberichtUebersichtFilterParameter filterParameter)
        {
            if (filterParameter == null)
            {
                throw new ArgumentNullException("filterParameter");
            }

            // An unset Von or Bis, meaning the DateTime default, is rejected with the same
            // exception type and name as a null parameter object.
            if (filterParameter.Von == default(DateTime))
            {
                throw new ArgumentNullException("filterParameter");
            }

            if (filterParameter.Bis == default(DateTime))
            {
                throw new ArgumentNullException("filterParameter");
            }

            _FilterParameter = filterParameter;
        }

        private void _InitialisiereFilter()
        {
            _Filter = new List<Filterkriterium>();
        }

        private void _ErzeugeFilialeFilter()
        {
            // Null and 0 both mean no key_fili filter, so the value 0 can never be filtered on.
            if ((_FilterParameter.KeyFili == null) ||
                (_FilterParameter.KeyFili == 0))
            {
                return;
            }

            _Filter.Add(Filterkriterium.FilterkriteriumFuer(Filtertyp.Logischer_Filter, Operator.Gleich, "kasb_key_fili", _FilterParameter.KeyFili));
        }

        private void _ErzeugeKasseFilter()
        {
            if ((_FilterParameter.KassenNr == null) ||
                (_FilterParameter.KassenNr == 0))
            {
                return;
            }

            _Filter.Add(Filterkriterium.FilterkriteriumFuer(Filtertyp.Logischer_Filter, Operator.Gleich, "kasb_kasse", _FilterParameter.KassenNr));
        }

        /// <summary>
        /// Builds one nested group with two conditions: kasb_fuer_tag &gt;= Von.Date and
        /// kasb_fuer_tag &lt; Bis.Date plus one day, so the whole Bis day is included whatever its
        /// time. For example, Von and Bis on the same day at 15:30 cover that day from 00:00 up to
        /// 00:00 of the next day.
        /// </summary>
        private void _ErstelleDatumFilter()
        {
            Filterkriterium zeitFilter = new Filterkriterium() { Filtertyp = Filtertyp.Logischer_Filter, FilterListe = new List<Filterkriterium>() };

            zeitFilter.FilterListe.Add(Filterkriterium.FilterkriteriumFuer(Filtertyp.Logischer_Filter, Operator.GroesserGleich, "kasb_fuer_tag", _FilterParameter.Von.Date));
            zeitFilter.FilterListe.Add(Filterkriterium.FilterkriteriumFuer(Filtertyp.Logischer_Filter, Operator.KleinerAls, "kasb_fuer_tag", _FilterParameter.Bis.Date.AddDays(1)));

            _Filter.Add(zeitFilter);
        }

        private void _ErzeugeSubFilterFuerDruck()
        {
            // A null or empty SubFilter adds nothing; otherwise the caller's list is placed into a
            // new group as-is, not copied.
            if ((_FilterParameter.SubFilter == null) ||
                (!_FilterParameter.SubFilter.Any()))
            {
                return;
            }

            _Filter.Add(new Filterkriterium { Filtertyp = Filtertyp.Logischer_Filter, FilterListe = _FilterParameter.SubFilter });
        }
        #endregion
    }
}

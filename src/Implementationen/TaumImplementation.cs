using System;
using System.Collections.ObjectModel;
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;
using System.Collections.Generic;
using Taum = GlobaleDefinitionen.Taum;

namespace Implementationen
{
    /// <summary>
    ///     Klasse zur Kapselung von Operationen auf der Taum Tabelle
    /// </summary>
    public class TaumImplementation : ImplementationenBasis<Taum, ITaumMapper>, ITaumService
    {
        /// <summary>
        /// Retention in days used when option 9402 yields no value. With 7, on the 10th everything
        /// dated before the 3rd is deleted.
        /// </summary>
        private const int _StandardExportVerfallInTagen = 7;

        private readonly IOptiService _OptiService;

        /// <summary>
        ///     Initializes a new instance of the <see cref="TaumImplementation" /> class.
        /// </summary>
        public TaumImplementation() : this(new TaumMapper(), new OptiImplementation()) 
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="TaumImplementation" /> class.
        /// </summary>
        /// <param name="mapper">Taum-Datenmapper</param>
        /// <param name="optiService"></param>
        public TaumImplementation(ITaumMapper mapper, IOptiService optiService) : base(mapper)
        {
            _OptiService = optiService;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="TaumImplementation" /> class.
        /// </summary>
        /// <param name="mapper">Taum-Datenmapper</param>
        /// <param name="sessionFactory">Session Factory</param>
        public TaumImplementation(ITaumMapper mapper, IDbSessionFactory sessionFactory) : this(mapper, sessionFactory, new OptiImplementation())
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="TaumImplementation" /> class.
        /// </summary>
        /// <param name="mapper">Taum-Datenmapper</param>
        /// <param name="sessionFactory">Session-Factory</param>
        /// <param name="optiService"></param>
        public TaumImplementation(ITaumMapper mapper, IDbSessionFactory sessionFactory, IOptiService optiService) : base(mapper, sessionFactory)
        {
            _OptiService = optiService;
        }

        /// <summary>
        /// Holt alle Tagesumsätze vom aktuellen Tag (ohne Uhrzeit) bis zum kommenden Tag.
        /// Die Uhrzeit wird ignoriert, da im Taum-Abschluss die Tagesumsätze vor einem gew. Zeitpunkt
        /// nicht abgeschlossen werden.
        /// </summary>
        /// <param name="serverParameter">Serverparameter</param>
        /// <returns>Tagesumsätze</returns>
        public ObservableCollection<Taum> HoleAktuelleTaum(ServerParameter serverParameter)
        {
            // The lower bound is today at midnight, so sales booked earlier today are included
            // whatever the current time is.
            var filterHeute = Filterkriterium.FilterkriteriumFuer(Filtertyp.Datum,
                Operator.GroesserGleich, "taum_datum", DatumsHelper.JetztOhneUhrzeit());

            // The upper bound is exclusive (KleinerAls) on the next midnight, so together both
            // filters cover exactly one calendar day.
            var filterNaechsterTag = Filterkriterium.FilterkriteriumFuer(Filtertyp.Datum,
                Operator.KleinerAls, "taum_datum", DatumsHelper.JetztOhneUhrzeit().AddDays(1));

            var filters = new List<Filterkriterium> { filterHeute, filterNaechsterTag };
            return Mapper.HoleAlleFuerFilter(serverParameter, filters);
        }

        /// <summary>
        /// Converts the collected error object into an exception so callers cannot silently ignore
        /// a failed deletion.
        /// </summary>
        public void LoescheAltenTagesumsaetze(ServerParameter serverParameter)
        {
            var fehlerObjekt = _LoescheAltenTagesumsaetze(serverParameter);
            if (fehlerObjekt.HatFehler())
            {
                throw new Exception(fehlerObjekt.ToString());
            }
        }

        private FehlerObjekt _LoescheAltenTagesumsaetze(ServerParameter serverParameter)
        {
            // The cutoff comes from the option service on every call, so a changed retention
            // setting applies on the next run.
            var verfalldatum = _ErmittleVerfalldatum(serverParameter);
            return _LoescheAltenTagesumsaetzeFuer(serverParameter, verfalldatum);
        }

        private DateTime _ErmittleVerfalldatum(ServerParameter serverParameter)
        {
            // Option 9402 holds the retention in days; the default applies when it is not set.
            var verfallInTagen = _OptiService.HoleIntWertMitDefault(serverParameter,
                9402, _StandardExportVerfallInTagen);
            var jetzt = DatumsHelper.Jetzt();
            // Uses the date part only, so the cutoff is always a midnight. A negative option value
            // would move the cutoff into the future.
            return jetzt.Date.AddDays(verfallInTagen * -1);
        }

        private List<Filterkriterium> _ErstelleFilterFuerLoeschen(DateTime verfallsdatum)
        {
            // Strictly less than the cutoff, so rows dated exactly on the cutoff day are kept.
            return Filterkriterium.FilterkriterienFuer(Filtertyp.Datum, Operator.KleinerAls, "taum_datum", verfallsdatum);
        }

        private FehlerObjekt _LoescheAltenTagesumsaetzeFuer(ServerParameter serverParameter, DateTime verfallsdatum)
        {
            var filters = _ErstelleFilterFuerLoeschen(verfallsdatum);
            Mapper.LoescheFuerFilter(serverParameter, filters);
            // The mapper's current error messages are taken as the deletion result; the deletion
            // call itself returns nothing.
            return Mapper.AktuelleFehlermeldungen;
        }
    }
}

/*
 * Generic base for row services: each IImplementation call goes unchanged to the TMapper given at
 * construction, and subclasses add lookups on top, mostly through HoleAlleFuerFilter. It also
 * offers subclasses two helpers: a resource translation for one language, and a handler that logs
 * an exception and wraps a localized failure text in an Ergebnis.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ElvoNex.Datenzugriff;
using ElvoNex.Resourcen;
using GlobaleDefinitionen;

namespace Implementationen
{
    /// <summary>
    /// Base of the services: every call goes to the mapper of the rows.
    /// </summary>
    public abstract class ImplementationenBasis<T, TMapper> : IImplementation<T>
        where TMapper : IDatenMapper<T>
    {
        protected TMapper Mapper { get; private set; }

        /// <summary>
        /// This stays null when the one-argument constructor is used; only the two-argument
        /// constructor sets it.
        /// </summary>
        protected IDbSessionFactory SessionFactory { get; private set; }

        protected ImplementationenBasis(TMapper mapper)
        {
            Mapper = mapper;
        }

        protected ImplementationenBasis(TMapper mapper, IDbSessionFactory sessionFactory)
            : this(mapper)
        {
            SessionFactory = sessionFactory;
        }

        public ObservableCollection<T> HoleAlle(ServerParameter serverParameter)
        {
            return Mapper.HoleAlle(serverParameter);
        }

        /// <summary>
        /// This method is virtual so a subclass can change filtering; the lookups in
        /// EdemImplementation and OptiImplementation call it, so an override would affect them too.
        /// </summary>
        public virtual ObservableCollection<T> HoleAlleFuerFilter(ServerParameter serverParameter, IList<Filterkriterium> filter)
        {
            return Mapper.HoleAlleFuerFilter(serverParameter, filter);
        }

        public void Speichere(ServerParameter serverParameter, T element)
        {
            Mapper.Speichere(serverParameter, element);
        }

        public void SpeichereListe(ServerParameter serverParameter, IList<T> elemente)
        {
            Mapper.SpeichereListe(serverParameter, elemente);
        }

        public void Loesche(ServerParameter serverParameter, T element)
        {
            Mapper.Loesche(serverParameter, element);
        }

        public void LoescheFuerFilter(ServerParameter serverParameter, IList<Filterkriterium> filter)
        {
            Mapper.LoescheFuerFilter(serverParameter, filter);
        }

        /// <summary>
        /// The resource text of the key in the user's language.
        /// </summary>
        protected string _Uebersetze(string sprache, string schluessel)
        {
            // Each call creates a new resource manager and sets its culture to the given language
            // before the key is read.
            var resourcen = new WinWaResourcenManager();
            resourcen.SetzeKulturAusSprache(sprache);
            return resourcen[schluessel];
        }

        /// <summary>
        /// Logs an unexpected exception and answers with the failed-operation text.
        /// </summary>
        protected Ergebnis<R> _BehandleTypedException<R>(ServerParameter serverParameter, Exception ausnahme)
        {
            ElvoNex.LogSchreiber.SchreibeException(ausnahme, serverParameter.UserId, GetType().Name);
            // The caller receives only the translated generic text, while the exception details go
            // to the log under the caller's user id and the concrete service type name.
            return Ergebnis<R>.UnerwarteterFehler(_Uebersetze(serverParameter.Sprache, "VorgangFehlgeschlagen"));
        }
    }
}

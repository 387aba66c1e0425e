/*
 * Gives the two report queries a common shape. Each public entry point checks its arguments and
 * then calls an abstract hook that a subclass implements. Because the check always runs first,
 * implementations can rely on non-null parameter, filter and export.
 */
using System;
using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte
{
    public abstract class ExportdatenErmittlerBasis<T> : IExportdatenErmittler<T>
    {
        public IList<T> ErmittleInventoryReportDatenFuer(ServerParameter serverParameter,
            IList<Filterkriterium> filter, Exli export)
        {
            _PruefeParameter(serverParameter, filter, export);
            return _ErmittleInventoryReportDaten(serverParameter, filter, export);
        }

        public IList<T> ErmittleInventoryUmlagerungReportDatenFuer(ServerParameter serverParameter, IList<Filterkriterium> filter, Exli export)
        {
            _PruefeParameter(serverParameter, filter, export);
            return _ErmittleInventoryUmlagerungReportDaten(serverParameter, filter, export);
        }

        /// <summary>
        /// The checks run in order, so the first null among the three names the parameter in the
        /// ArgumentNullException; an empty filter list is accepted.
        /// </summary>
        protected void _PruefeParameter(ServerParameter serverParameter, IList<Filterkriterium> filter, Exli export)
        {
            if (serverParameter == null)
            {
                throw new ArgumentNullException("serverParameter");
            }
            if (filter == null)
            {
                throw new ArgumentNullException("filter");
            }
            if (export == null)
            {
                throw new ArgumentNullException("export");
            }
        }

        /// <summary>
        /// Subclasses supply the inventory query; it is only called after _PruefeParameter has
        /// passed.
        /// </summary>
        protected abstract IList<T> _ErmittleInventoryReportDaten(ServerParameter parameter, IList<Filterkriterium> filter, Exli export);

        /// <summary>
        /// Subclasses supply the transfer query, called under the same precondition.
        /// </summary>
        protected abstract IList<T> _ErmittleInventoryUmlagerungReportDaten(ServerParameter parameter, IList<Filterkriterium> filter, Exli export);
    }
}

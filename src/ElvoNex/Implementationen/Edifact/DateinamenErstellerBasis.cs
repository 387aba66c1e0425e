/*
 * Builds an export file name in two steps. Erstelle checks the client, supplier and file number
 * and stores them in fields; the subclass's _LegeDateinamenFest then sets _Dateiname from them,
 * and Erstelle returns it.
 */
using System;
using System.IO;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact
{
    /// <summary>
    /// Base of the export file names: the subclass sets <see cref="_Format"/> and fills it from the
    /// client, supplier and file number.
    /// </summary>
    public abstract class DateinamenErstellerBasis : IDateinamenErsteller
    {
        protected string _Dateiname;
        protected string _Mandant;
        protected string _Lieferant;
        protected string _Format;
        protected int _DateiNr;
        protected ServerParameter _ServerParameter;

        public string Erstelle(ServerParameter serverParameter, string mandant, string lieferant, int dateiNr)
        {
            // Checking comes before storing, so invalid input throws and leaves the fields holding
            // the previous call's values.
            _PruefeParameter(serverParameter, mandant, lieferant, dateiNr);
            _ServerParameter = serverParameter;
            _Mandant = mandant;
            _Lieferant = lieferant;
            _DateiNr = dateiNr;
            _ErstelleDateinamen();
            return _Dateiname;
        }

        protected virtual void _ErstelleDateinamen()
        {
            _LegeDateinamenFest();
        }

        /// <summary>
        /// Must set _Dateiname, because Erstelle returns whatever that field holds afterwards.
        /// </summary>
        protected abstract void _LegeDateinamenFest();

        protected virtual void _PruefeParameter(ServerParameter serverParameter, string mandant, string lieferant, int dateiNr)
        {
            if (serverParameter == null)
                throw new ArgumentNullException(nameof(serverParameter));
            // Only zero counts as a missing file number; an empty client or supplier ILN also
            // throws.
            if (dateiNr == 0)
                throw new InvalidDataException("Die Dateinr ist nicht vorhanden.");
            if (string.IsNullOrEmpty(mandant))
                throw new InvalidDataException("Die ILN des Mandanten ist nicht vorhanden.");
            if (string.IsNullOrEmpty(lieferant))
                throw new InvalidDataException("Die ILN des Lieferanten ist nicht vorhanden.");
        }
    }
}

/*
 * Reads and writes the export log through ExloMapper. Reads filter by export group plus either the
 * export type or the supplier GLN, and merge the matching rows into one Exlo. The row with the
 * highest file number gives the identifying fields, while the numbers and the period come from the
 * maxima and the minimum over all rows. Saving always inserts a new log row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;
using Implementationen;

namespace ElvoNex.Implementationen.Edifact
{
    /// <summary>
    /// Service over the export log. The values of a type, group or supplier are the highest of its
    /// rows, so a run continues after the last file, message and booking number.
    /// </summary>
    public class ExloImplementation : ImplementationenBasis<Exlo, ExloMapper>, IExloService
    {
        public ExloImplementation()
            : base(new ExloMapper())
        {
        }

        /// <summary>
        /// Only the rows of the supplier when one is given. An empty log when the type has never
        /// been exported.
        /// </summary>
        public Exlo ErmittleExportStartwerte(ServerParameter parameter, string exporttyp, string exportgruppe, string lieferantenGln = null)
        {
            // A null GLN keeps the rows of every supplier.
            var zeilen = _HoleFuer(parameter, "exlo_exporttyp", exporttyp, exportgruppe).Where(x => lieferantenGln == null || x.exlo_lieferant == lieferantenGln).ToList();
            // When nothing matches, the result carries only type and group, so its numbers keep
            // their defaults.
            return _FasseZusammen(zeilen) ?? new Exlo { exlo_exporttyp = exporttyp, exlo_exportgruppe = exportgruppe };
        }

        public Exlo ErmittleDateiUndNachrichtenNrFuerExportTyp(ServerParameter parameter, string exporttyp, string exportgruppe)
        {
            // Returns null when no row matches, unlike ErmittleExportStartwerte.
            return _FasseZusammen(_HoleFuer(parameter, "exlo_exporttyp", exporttyp, exportgruppe));
        }

        public Exlo ErmittleDateiUndNachrichtenNrFuerGlnUndGruppe(ServerParameter parameter, string lieferantenGln, string exportgruppe)
        {
            return _FasseZusammen(_HoleFuer(parameter, "exlo_lieferant", lieferantenGln, exportgruppe));
        }

        public new FehlerObjekt Speichere(ServerParameter parameter, Exlo exlo)
        {
            // Forcing the status to new makes every call an insert, so each export adds a log row
            // instead of changing an earlier one.
            exlo.Status = ElementStatus.Neu;
            base.Speichere(parameter, exlo);
            // The errors of this save are read from the mapper after base.Speichere returns.
            return Mapper.AktuelleFehlermeldungen;
        }

        private IList<Exlo> _HoleFuer(ServerParameter parameter, string feld, string wert, string exportgruppe)
        {
            var filter = Filterkriterium.FilterkriterienFuer(Filtertyp.Und, Operator.Gleich, feld, wert);
            filter.Add(Filterkriterium.FilterkriteriumFuer(Filtertyp.Und, Operator.Gleich, "exlo_exportgruppe", exportgruppe));
            return HoleAlleFuerFilter(parameter, filter);
        }

        private static Exlo _FasseZusammen(IList<Exlo> zeilen)
        {
            if (zeilen.Count == 0)
                return null;
            // OrderBy is stable, so among rows with equal file numbers the last one in the list is
            // taken. Example: rows (file 3, message 10) and (file 5, message 8) give file 5 and
            // message 10.
            var letzte = zeilen.OrderBy(x => x.exlo_dateinr).Last();
            return new Exlo
            {
                exlo_mandant = letzte.exlo_mandant,
                exlo_exporttyp = letzte.exlo_exporttyp,
                exlo_exportgruppe = letzte.exlo_exportgruppe,
                exlo_lieferant = letzte.exlo_lieferant,
                exlo_empfaenger = letzte.exlo_empfaenger,
                exlo_dateinr = letzte.exlo_dateinr,
                exlo_nachrichtennr = zeilen.Max(x => x.exlo_nachrichtennr),
                exlo_bkor_nummer_bis = zeilen.Max(x => x.exlo_bkor_nummer_bis),
                exlo_zeitraum_von = zeilen.Min(x => x.exlo_zeitraum_von),
                exlo_zeitraum_bis = zeilen.Max(x => x.exlo_zeitraum_bis),
                exlo_sendedatum = zeilen.Max(x => x.exlo_sendedatum)
            };
        }
    }
}

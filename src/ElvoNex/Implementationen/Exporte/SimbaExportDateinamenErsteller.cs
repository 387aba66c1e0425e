/*
 * Builds the export file name for one register from its Fibu client number, a padded branch
 * number, the register number, today's date and the next sequence number. Erstelle resets the
 * per-call fields, checks the argument, fills one field per step and then joins them. The parts
 * live in instance fields between these steps, so one instance cannot serve two calls at the same
 * time.
 */
using System;
using System.Globalization;

using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte
{
    public class SimbaExportDateinamenErsteller : ISimbaExportDateinamenErsteller
    {
        public string Erstelle(SimbaExportKasse exportKasse, decimal filiFili)
        {
            _Initialisiere(exportKasse);
            _PruefeParameter(exportKasse);

            _ErmittleFibuMandantenId();
            _ErmittleFiliale(filiFili);
            _ErmittleKasse();
            _ErmittleVomDatum();
            _ErmittleLaufendenummer();


            // Example: client 12, branch 7, register 3 and LetzteLfdNr 41 give "12-F007K3", then
            // six date digits, then "0042.SCS".
            return $"{_MandantenNr}-F{_FiliFili}K{_Kasse}{_VomDatum}{_Laufendenummer}.SCS";
        }
        /// <summary>
        /// Only the string parts are reset here; _MandantenNr and _FiliFili are overwritten by
        /// their own steps on every call.
        /// </summary>
        private void _Initialisiere(SimbaExportKasse exportKasse)
        {
            _ExportKasse = exportKasse;
            _Kasse = string.Empty;
            _Laufendenummer = string.Empty;
            _VomDatum = string.Empty;
        }

        private void _PruefeParameter(SimbaExportKasse exportKasse)
        {
            if (exportKasse == null)
            {
                throw new ArgumentNullException("exportKasse");
            }
        }

        private void _ErmittleFibuMandantenId()
        {
            _MandantenNr = _ExportKasse.FibuMandantenId;
        }

        private void _ErmittleFiliale(decimal filiFili)
        {
            // PadLeft only sets a minimum width: 7 becomes "007", while 1234 stays "1234". A
            // decimal keeps its scale, so 7.0 prints as "7.0".
            _FiliFili = filiFili.ToString(CultureInfo.InvariantCulture).PadLeft(3, '0');
        }

        private void _ErmittleKasse()
        {
            _Kasse = _ExportKasse.Kasse.ToString(CultureInfo.InvariantCulture);
        }

        private void _ErmittleVomDatum()
        {
            // The date is the day the name is built, not the day of the exported sales, in
            // day-month-two-digit-year order.
            _VomDatum = DatumsHelper.Jetzt().ToString("ddMMyy");
        }

        private void _ErmittleLaufendenummer()
        {
            // The new file gets the number after the last export: 0 becomes "0001". Past 9999 the
            // part simply grows longer.
            int lfdnrUmEins = _ExportKasse.LetzteLfdNr + 1;
            _Laufendenummer = lfdnrUmEins.ToString(CultureInfo.InvariantCulture).PadLeft(4, '0');
        }

        private int _MandantenNr;
        private string _FiliFili;
        private string _Kasse;
        private string _Laufendenummer;
        private string _VomDatum;
        private SimbaExportKasse _ExportKasse;
    }
}

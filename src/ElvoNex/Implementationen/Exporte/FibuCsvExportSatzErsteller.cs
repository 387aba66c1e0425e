/*
 * Formats one accounting record into a CSV line of 14 fields, with amounts written using a comma
 * as decimal separator and a dot as group separator.
 */
using System.Globalization;
using ElvoNex.Implementationen.Exporte.Abbildungen;
using ElvoNex.Tools.CsvExport;

namespace ElvoNex.Implementationen.Exporte
{
    public class FibuCsvExportSatzErsteller : CsvExportSatzErstellerBasis<FibuCsvExport>
    {
        #region Felder

        private readonly string _CsvZeile;

        #endregion Felder

        #region Konstruktoren

        public FibuCsvExportSatzErsteller()
        {
            // With this format "n2" turns 1234.5 into 1.234,50.
            _NumberFormat = new NumberFormatInfo { NumberDecimalSeparator = ",", NumberGroupSeparator = "." };

            // The template is built once with 14 placeholders; the argument list in
            // ErstelleZeileAus must keep exactly that count and order.
            _CsvZeile = _FormatiereCsvZeile(14);
        }

        #endregion Konstruktoren

        #region Public Methoden

        public override string ErstelleZeileAus(FibuCsvExport exportCsv)
        {
            // A null record does not throw; it yields a line built from a default FibuCsvExport.
            if (exportCsv == null)
            {
                exportCsv = new FibuCsvExport();
            }

            // Dates use the short date format of the current culture. The amounts use the
            // configured number format; the VAT amount is left empty when it has no value.
            return string.Format(_CsvZeile,
                exportCsv.UmsatzBrutto.ToString("n2", _NumberFormat),
                string.Empty,
                exportCsv.Konto,
                exportCsv.Datum1.ToShortDateString(),
                string.Empty,
                exportCsv.Datum2.ToShortDateString(),
                exportCsv.Gegenkonto,
                exportCsv.Kostenstelle,
                string.Empty,
                exportCsv.Filiale + "_" + exportCsv.Kasse,
                exportCsv.Buchungstext,
                exportCsv.MwstSatz ?? string.Empty,
                !exportCsv.Mwst.HasValue ? string.Empty : exportCsv.Mwst.Value.ToString(_NumberFormat),
                exportCsv.Waehrung);
        }

        #endregion Public Methoden
    }
}

using System;
using System.Globalization;
using System.Linq;

namespace ElvoNex.Tools.CsvExport
{
    /// <summary>
    /// Builds one CSV line; numbers are written with <see cref="_NumberFormat"/>, strings in
    /// quotes, and a missing value as an empty field.
    /// </summary>
    public abstract class CsvExportSatzErstellerBasis<T> : ICsvExportSatzErsteller<T>
    {
        protected NumberFormatInfo _NumberFormat = NumberFormatInfo.InvariantInfo;

        public abstract string ErstelleZeileAus(T exportCsv);

        /// <summary>
        /// The format string of a line of the given number of ';'-separated fields.
        /// </summary>
        protected string _FormatiereCsvZeile(int anzahlSpalten)
        {
            return string.Join(";", Enumerable.Range(0, anzahlSpalten).Select(x => "{" + x + "}"));
        }

        protected string _FormatiereString(string wert)
        {
            return wert == null ? string.Empty : "\"" + wert.Replace("\"", "\"\"") + "\"";
        }

        protected string _FormatiereIntAsString(int? wert)
        {
            return wert.HasValue ? wert.Value.ToString(CultureInfo.InvariantCulture) : string.Empty;
        }

        protected string _FormatiereDecimalAsString(decimal? wert)
        {
            return wert.HasValue ? wert.Value.ToString("0.00", _NumberFormat) : string.Empty;
        }

        protected string _FormatiereDateTimeAsString(DateTime? wert, string format)
        {
            return wert.HasValue ? wert.Value.ToString(format, CultureInfo.InvariantCulture) : string.Empty;
        }
    }
}

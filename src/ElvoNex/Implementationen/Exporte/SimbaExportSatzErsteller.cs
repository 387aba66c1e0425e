/*
 * Turns one SimbaExportCsv into a line of 33 fields separated by ';'. Strings are quoted, with any
 * inner quotes doubled. Integers are written invariant, amounts with two decimals and a comma,
 * dates as ddMMyyyy, and null values as empty fields.
 */
using System.Globalization;
using ElvoNex.Implementationen.Exporte.Abbildungen;
using ElvoNex.Tools.CsvExport;

namespace ElvoNex.Implementationen.Exporte
{
    /// <summary>
    /// One booking line of the till accounting file, in the field order of SimbaExportCsv.
    /// </summary>
    public class SimbaExportSatzErsteller : CsvExportSatzErstellerBasis<SimbaExportCsv>
    {
        /// <summary>
        /// Two-digit day and month followed by a four-digit year, with no separators.
        /// </summary>
        private const string _Datumsformat = "ddMMyyyy";
        /// <summary>
        /// Built once in the constructor as "{0};{1};…;{32}" and reused for every line.
        /// </summary>
        private readonly string _CsvZeile;

        public SimbaExportSatzErsteller()
        {
            // Uses comma decimals; the "0.00" format writes no group separator, so 1234.5 becomes
            // "1234,50".
            _NumberFormat = new NumberFormatInfo { NumberDecimalSeparator = ",", NumberGroupSeparator = "." };
            // The 33 placeholders must match the arguments of the string.Format call below. An
            // extra argument is silently dropped, while a placeholder without an argument throws a
            // FormatException.
            _CsvZeile = _FormatiereCsvZeile(33);
        }

        public override string ErstelleZeileAus(SimbaExportCsv exportCsv)
        {
            // A null record still yields a full 33-field line, built from a new SimbaExportCsv.
            if (exportCsv == null) exportCsv = new SimbaExportCsv();
            // Argument order is the column order of the file, so moving one argument shifts every
            // later field; for example, BelegNummer is field 6, quoted, and Konto is field 10,
            // plain.
            return string.Format(_CsvZeile,
                _FormatiereString(exportCsv.SatzKennung),
                _FormatiereDecimalAsString(exportCsv.Buchungsbetrag),
                _FormatiereIntAsString(exportCsv.SonderfunktionsKennzeichen),
                _FormatiereIntAsString(exportCsv.UmsatzsteuerErfassungskennziffer),
                _FormatiereIntAsString(exportCsv.Gegenkonto),
                _FormatiereString(exportCsv.BelegNummer),
                _FormatiereIntAsString(exportCsv.ZahlungsKonditionen),
                _FormatiereDateTimeAsString(exportCsv.BelegDatum, _Datumsformat),
                _FormatiereDateTimeAsString(exportCsv.ValutaDatum, _Datumsformat),
                _FormatiereIntAsString(exportCsv.Konto),
                _FormatiereIntAsString(exportCsv.Kostenstelle),
                _FormatiereIntAsString(exportCsv.Kostentraeger),
                _FormatiereDecimalAsString(exportCsv.Skontobetrag),
                _FormatiereString(exportCsv.Buchungstext),
                _FormatiereString(exportCsv.Waehrung),
                _FormatiereString(exportCsv.FremdWaehrung),
                _FormatiereDecimalAsString(exportCsv.FremdWaehrungBetrag),
                _FormatiereString(exportCsv.UmsatzsteuerId),
                _FormatiereDecimalAsString(exportCsv.EgUmsatzsteuerProzentsatz),
                _FormatiereIntAsString(exportCsv.Mahnstufe),
                _FormatiereString(exportCsv.MengenKennzeichen),
                _FormatiereDecimalAsString(exportCsv.Menge),
                _FormatiereIntAsString(exportCsv.UStFallunterscheidung),
                _FormatiereString(exportCsv.UStEuLand),
                _FormatiereString(exportCsv.DateinameVerknuepfterBeleg),
                _FormatiereString(exportCsv.SatzkennungZwg),
                _FormatiereIntAsString(exportCsv.ZuwendungsArt),
                _FormatiereIntAsString(exportCsv.Spendennummer),
                _FormatiereIntAsString(exportCsv.Projektnummer),
                _FormatiereIntAsString(exportCsv.ZuwendungsBestaetigung),
                _FormatiereString(exportCsv.BezeichnungSachspende),
                _FormatiereIntAsString(exportCsv.HerkunftsKennzeichenSachspende),
                _FormatiereIntAsString(exportCsv.HerkunftsNachweisSachspende));
        }
    }
}

/*
 * Turns one SeakExportCsv record into a semicolon-separated line of twelve fields in the order of
 * the header written by SeakExportSchreiber. Date and time both come from BuchungsDatum, in
 * yyyyMMdd and HHmm. The fifth to seventh fields are always empty, and decimals use the
 * comma-decimal, dot-grouping number format set in the constructor. A null record is replaced by a
 * default instance, so a line is always produced.
 */
using System.Globalization;
using ElvoNex.Implementationen.Exporte.Abbildungen;
using ElvoNex.Tools.CsvExport;

namespace ElvoNex.Implementationen.Exporte
{
    public class SeakExportSatzErsteller : CsvExportSatzErstellerBasis<SeakExportCsv>
    {
        private const string _Datumsformat = "yyyyMMdd";
        private const string _Uhrzeitsformat = "HHmm";
        private const string _CsvZeile = "{0};{1};{2};{3};{4};{5};{6};{7};{8};{9};{10};{11}";

        public SeakExportSatzErsteller()
        {
            #region Codezeilen
            // Stored in the base class field, so number formatting uses comma decimals and dot
            // grouping independent of the machine culture.
            _NumberFormat = new NumberFormatInfo { NumberDecimalSeparator = ",", NumberGroupSeparator = "." };
            #endregion Codezeilen
        }

        public override string ErstelleZeileAus(SeakExportCsv exportCsv)
        {
            if (exportCsv == null) exportCsv = new SeakExportCsv();
            return string.Format(_CsvZeile,
                                            _FormatiereDateTimeAsString(exportCsv.BuchungsDatum, _Datumsformat),
                                            _FormatiereDateTimeAsString(exportCsv.BuchungsDatum, _Uhrzeitsformat),
                                            _FormatiereIntAsString(exportCsv.Krit1),
                                            _FormatiereString(exportCsv.Krit2),
                                            _FormatiereString(null),
                                            _FormatiereString(null),
                                            _FormatiereString(null),
                                            _FormatiereString(exportCsv.BelegId),
                                            _FormatiereIntAsString(exportCsv.VerkaeuferNr),
                                            _FormatiereDecimalAsString(exportCsv.Umsatz),
                                            _FormatiereDecimalAsString(exportCsv.RohErtrag),
                                            _FormatiereDecimalAsString(exportCsv.ArtikelAnzahl)
                                        );
        }
    }
}

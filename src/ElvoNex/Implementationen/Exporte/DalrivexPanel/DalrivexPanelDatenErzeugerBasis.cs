/*
 * Exports panel data as a zipped CSV file and logs it. Erzeuge takes the next file number and
 * builds the name with an empty supplier. It then converts the rows, writes the CSV into a temp
 * subfolder, and zips it beside that folder under the same name with a .zip extension. Finally it
 * deletes the CSV and saves a new exlo row.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ElvoNex.Implementationen.Edifact;
using GlobaleDefinitionen;
using Implementationen;

namespace ElvoNex.Implementationen.Exporte.DalrivexPanel
{
    /// <summary>
    /// Converts the panel rows, writes them as one CSV file, zips it into transfer/group/type and
    /// logs it in exlo.
    /// </summary>
    public abstract class DalrivexPanelDatenErzeugerBasis : IExportErzeuger<DalrivexPanelDaten>
    {
        private readonly IMansService _MansService;
        private readonly IExloService _ExloService;
        private readonly IDalrivexPanelArtikelCsvWandler _CsvWandler;
        private readonly ICsvDateiErsteller<DalrivexPanelArtikelCsv> _CsvDateiErsteller;
        private readonly IExportNummernErmittler _ExportNummernErmittler;
        private readonly IDateinamenErsteller _DateinamenErsteller;
        private readonly IDateiZipper _DateiZipper;

        protected DalrivexPanelDatenErzeugerBasis(IMansService mansService, IExloService exloService, IDateiSchreiber dateiSchreiber,
            IDalrivexPanelArtikelCsvWandler csvWandler, ICsvDateiErsteller<DalrivexPanelArtikelCsv> csvDateiErsteller,
            IExportNummernErmittler exportNummernErmittler, IDateinamenErsteller dateinamenErsteller, IDateiZipper dateiZipper)
        {
            _MansService = mansService;
            _ExloService = exloService;
            _CsvWandler = csvWandler;
            _CsvDateiErsteller = csvDateiErsteller;
            _ExportNummernErmittler = exportNummernErmittler;
            _DateinamenErsteller = dateinamenErsteller;
            _DateiZipper = dateiZipper;
        }

        /// <summary>
        /// Holds the directory of the last call, and is null before Erzeuge runs.
        /// </summary>
        public string Verzeichnis { get; private set; }

        public void Erzeuge(ServerParameter parameter, string transferpfad, Exli export, IList<DalrivexPanelDaten> daten)
        {
            // Without a client row an empty Mans is used, so the client ILN passed to the name
            // builder is null.
            var mans = _MansService.HoleAlle(parameter).FirstOrDefault() ?? new Mans();
            var dateiNr = _ExportNummernErmittler.ErmittleNaechsteDateiNrFuerExportTyp(parameter, export.exli_exporttyp, export.exli_exportgruppe);
            var dateiname = _DateinamenErsteller.Erstelle(parameter, mans.mans_ilnummer, string.Empty, dateiNr);
            Verzeichnis = Path.Combine(transferpfad, export.exli_exportgruppe, export.exli_exporttyp);
            // Example: transfer path T, group G, type X and name N.csv give T/G/X/temp/N.csv and
            // the archive T/G/X/N.zip.
            var csvDatei = Path.Combine(Verzeichnis, "temp", dateiname);
            _CsvDateiErsteller.Erstelle(_CsvWandler.Wandle(daten), csvDatei);
            _DateiZipper.Zippe(csvDatei, Path.Combine(Verzeichnis, Path.ChangeExtension(dateiname, ".zip")));
            // The CSV is removed only after zipping returns, so an exception there leaves it in
            // the temp folder.
            File.Delete(csvDatei);
            // DefaultIfEmpty lets Max and Min work on an empty list, giving the default value of
            // the field's type instead of throwing.
            _ExloService.Speichere(parameter, new Exlo
            {
                Mandant = parameter.Mandant,
                exlo_exporttyp = export.exli_exporttyp,
                exlo_exportgruppe = export.exli_exportgruppe,
                exlo_empfaenger = export.exli_empfaenger,
                exlo_lieferant = string.Empty,
                exlo_dateinr = dateiNr,
                exlo_bkor_nummer_bis = daten.Select(x => x.BkorNummer).DefaultIfEmpty().Max(),
                exlo_zeitraum_von = daten.Select(x => x.BuchungsDatum).DefaultIfEmpty().Min(),
                exlo_zeitraum_bis = daten.Select(x => x.BuchungsDatum).DefaultIfEmpty().Max(),
                exlo_sendedatum = DatumsBereitsteller.Jetzt()
            });
        }
    }
}

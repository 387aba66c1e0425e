/*
 * Builds a CSV file from the current day's sales rows and uploads its directory, returning an
 * empty string on success and a message otherwise. Exportiere stores the parameters in fields.
 * _Exportiere then deletes outdated sales unless that already happened today, loads today's rows,
 * converts them to Tagesumsatz lines, writes the file under a generated name and uploads the
 * directory. Any exception is logged and turned into a generic error message, so it never reaches
 * the caller.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using GlobaleDefinitionen;
using Implementationen;

namespace ElvoNex.Implementationen.Exporte
{
    /// <summary>
    ///     Exportiert die aktuellen Tagesumsätze als CSV-Datei und lädt sie hoch.
    /// </summary>
    public class TagesumsatzExportierer : ITagesumsatzExportierer
    {
        private readonly IVerzeichnisBasisOperationen _VerzeichnisBasisOperationen;
        private readonly ITaumService _TaumService;
        /// <summary>
        /// Set by each Exportiere call and read by the private steps, so the instance holds the
        /// state of the most recent run.
        /// </summary>
        private ServerParameter _ServerParameter;
        private DateTime? _LetzteAusfuehrung;
        private readonly ITagesumsatzExportDateinamenErsteller _DateinamenErsteller;
        private readonly ITagesumsatzVerzeichnisHochlader _VerzeichnisHochlader;
        private readonly ICsvDateiErsteller<Tagesumsatz> _CsvDateiErsteller;

        public TagesumsatzExportierer() : this(new VerzeichnisBasisOperationen(), new TaumImplementation(),
            new TagesumsatzExportDateinamenErsteller(), new TagesumsatzVerzeichnisHochlader(),
            new CsvDateiErsteller<Tagesumsatz>())
        {
        }

        public TagesumsatzExportierer(IVerzeichnisBasisOperationen verzeichnisBasisOperationen, ITaumService taumService,
            ITagesumsatzExportDateinamenErsteller dateinamenErsteller, ITagesumsatzVerzeichnisHochlader verzeichnisHochlader,
            ICsvDateiErsteller<Tagesumsatz> csvDateiErsteller)
        {
            _VerzeichnisBasisOperationen = verzeichnisBasisOperationen;
            _TaumService = taumService;
            _DateinamenErsteller = dateinamenErsteller;
            _VerzeichnisHochlader = verzeichnisHochlader;
            _CsvDateiErsteller = csvDateiErsteller;
        }

        public string Exportiere(ServerParameter parameter, DateTime? letzteAusfuehrung)
        {
            _UebernehmeParameter(parameter, letzteAusfuehrung);
            try
            {
                return _Exportiere();
            }
            catch (Exception ex)
            {
                LogSchreiber.SchreibeException(ex, _ServerParameter.UserId, "IPOS");
                return "Fehler beim Tagesumsatz-Export!";
            }
        }

        private void _UebernehmeParameter(ServerParameter parameter, DateTime? letzteAusfuehrung)
        {
            _ServerParameter = parameter;
            _LetzteAusfuehrung = letzteAusfuehrung;
        }

        private string _Exportiere()
        {
            // Deletion runs before loading, and it still happens when no rows are found
            // afterwards.
            _LoescheAlteUmsaetze();
            ObservableCollection<Taum> tagesumsaetze = _TaumService.HoleAktuelleTaum(_ServerParameter);
            // A null or empty result ends the run with a message, which the task runner logs as an
            // error. No file is created or uploaded in that case.
            if (tagesumsaetze == null || !tagesumsaetze.Any())
            {
                return "Keine Umsatzdaten vorhanden.";
            }

            var csvTagesumsaetze = _WandleInCsvTagesumsaetzeUm(tagesumsaetze);
            var dateiname = _DateinamenErsteller.Erstelle(_ServerParameter);
            _ErzeugeCsvDatei(csvTagesumsaetze, dateiname);
            _LadeDateiHoch(dateiname);
            return string.Empty;
        }

        private void _LoescheAlteUmsaetze()
        {
            if (_WurdenHeuteDatenGeloescht())
            {
                return;
            }

            _TaumService.LoescheAltenTagesumsaetze(_ServerParameter);
        }

        private bool _WurdenHeuteDatenGeloescht()
        {
            // Without a previous run, the deletion always takes place.
            if (!_LetzteAusfuehrung.HasValue)
            {
                return false;
            }

            // Compares against today's midnight. A last run today at 08:15 is >= 00:00, so
            // deletion is skipped; a last run yesterday at 23:50 is earlier, so deletion runs.
            // Only the timestamp is checked, not whether that earlier run actually deleted
            // anything.
            return _LetzteAusfuehrung.Value >= DatumsHelper.Jetzt().Date;
        }

        private void _LadeDateiHoch(string dateiname)
        {
            var exportPfad = _ErmittleExportPfadAus(dateiname);
            _LadeVerzeichnisHoch(exportPfad);
        }

        private void _ErzeugeCsvDatei(List<Tagesumsatz> csvTagesumsaetze, string dateiname)
        {
            // The header is set on the writer before Erstelle so this file gets it. Its eleven
            // columns correspond to the eleven Tagesumsatz properties filled in the conversion.
            _CsvDateiErsteller.HeaderText = _ErzeugeSpaltenueberschriften();
            _CsvDateiErsteller.Erstelle(csvTagesumsaetze, dateiname);
        }

        private string _ErzeugeSpaltenueberschriften()
        {
            return "Datum;Uhrzeit;Filiale;KasNr;Warengruppe;HerstellerNr;BonNr;Verkaeufer;VKI;RG;Menge";
        }

        private List<Tagesumsatz> _WandleInCsvTagesumsaetzeUm(IEnumerable<Taum> tagesumsaetze)
        {
            if (tagesumsaetze == null)
            {
                return new List<Tagesumsatz>();
            }

            // Only Filiale is formatted with the invariant culture; the other converted values use
            // their parameterless ToString.
            return tagesumsaetze.Select(umsatz => new Tagesumsatz
            {
                Datum = umsatz.Datum,
                Uhrzeit = umsatz.Uhrzeit,
                Filiale = umsatz.Filiale.ToString(CultureInfo.InvariantCulture),
                KasNr = umsatz.taum_kasse.ToString(),
                Warengruppe = umsatz.taum_wgru_warengrp,
                HerstellerArtikelNr = umsatz.taum_lianr,
                BonNr = umsatz.taum_bonnr,
                Verkaeufer = umsatz.Personal.ToString(),
                Vki = umsatz.taum_vk_ist.ToString(),
                Rg = umsatz.taum_ek_netto.ToString(),
                Menge = umsatz.taum_menge.ToString()
            }).ToList();
        }

        private string _ErmittleExportPfadAus(string dateiname)
        {
            // The directory is derived from the file name and passed to
            // PruefeUndErstelleVerzeichnisse before it is returned for the upload.
            var exportPfad = _VerzeichnisBasisOperationen.BestimmeVerzeichnis(dateiname);
            _VerzeichnisBasisOperationen.PruefeUndErstelleVerzeichnisse(exportPfad);
            return exportPfad;
        }

        private void _LadeVerzeichnisHoch(string exportPfad)
        {
            // The uploader receives the export directory with a *.CSV pattern rather than the
            // single file name.
            _VerzeichnisHochlader.DateiExtension = "*.CSV";
            _VerzeichnisHochlader.LadeVerzeichnisHoch(_ServerParameter, exportPfad);
        }
    }
}

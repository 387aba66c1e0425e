/*
 * Builds the full path of the daily sales export file. It takes the general transfer path from the
 * options, adds a subfolder "Tagesumsatz" and names the file after the current time, e.g.
 * "Umsatz_yyyyMMdd_HHmm.csv". If no transfer path is configured, the error is logged and an empty
 * string is returned, which callers must treat as failure.
 */
using System;
using System.IO;
using GlobaleDefinitionen;
using Implementationen;

namespace ElvoNex.Implementationen.Exporte
{
    public class TagesumsatzExportDateinamenErsteller : ITagesumsatzExportDateinamenErsteller
    {
        private readonly IOptiService _OptiService;
        private readonly string _Format;

        public TagesumsatzExportDateinamenErsteller() : this(new OptiImplementation())
        {
        }

        public TagesumsatzExportDateinamenErsteller(IOptiService optiService)
        {
            _OptiService = optiService;
            _Format = "Umsatz_{0}.csv";
        }

        public string Erstelle(ServerParameter parameter)
        {
            try
            {
                return _Erstelle(parameter);
            }
            catch (Exception ausnahme)
            {
                LogSchreiber.SchreibeException(LogLevel.ERROR,ausnahme,parameter.UserId,"TagesumsatzExportDateinamenErsteller");
                return string.Empty;
            }
        }

        private string _Erstelle(ServerParameter parameter)
        {
            var exportpfad = _ErmittleDenExportPfad(parameter);
            var dateiname = _ErstelleDateiname();
            return Path.Combine(exportpfad, dateiname);
        }

        private string _ErstelleDateiname()
        {
            // The name has minute resolution, so two calls within the same minute produce the same
            // file name.
            return string.Format(_Format, DatumsBereitsteller.Jetzt().ToString("yyyyMMdd_HHmm"));
        }

        private string _ErmittleDenExportPfad(ServerParameter parameter)
        {
            // Defaults to empty, so a missing option and an empty option both lead to the
            // exception below.
            var transferpfad = _OptiService.HoleStringWertMitDefault(parameter, OptiParameter.Allg_Transferpfad, string.Empty);
            if (string.IsNullOrEmpty(transferpfad))
            {
                throw new InvalidDataException("Der Transferpfad konnte nicht ermittelt werden.");
            }
            return Path.Combine(transferpfad, "Tagesumsatz");
        }
    }
}

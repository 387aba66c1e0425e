/*
 * Builds the full path for a SEAK export file from the configured transfer directory, a Seak
 * subfolder and a name holding the current time. Any failure, including a missing transfer path,
 * is logged and turned into an empty string, which callers must treat as an error.
 */
using System;


using GlobaleDefinitionen;

using Implementationen;

namespace ElvoNex.Implementationen.Exporte
{
    public class SeakExportDateinamenErsteller : ISeakExportDateinamenErsteller
    {
        private readonly IOptiService _OptiService;
        private readonly string _Format;

        public SeakExportDateinamenErsteller()
            : this(new OptiImplementation())
        { }

        public SeakExportDateinamenErsteller(IOptiService optiService)
        {
            _OptiService = optiService;
            // With the yyyyMMddHHmmss stamp, a name is SEAK_ followed by 14 digits and .csv, so
            // two calls in the same second produce the same name.
            _Format = "SEAK_{0}.csv";
        }

        public string Erstelle(ServerParameter parameter)
        {
            try
            {
                return _Erstelle(parameter);
            }
            catch(Exception e)
            {
                LogSchreiber.SchreibeException(LogLevel.Fehler, e, parameter.UserId,
                    "SeakExportDateinamenErsteller");
                return string.Empty;
            }
        }

        private string _Erstelle(ServerParameter parameter)
        {
            string exportPfad = _ErmittleDenExportPfad(parameter);
            string dateiname = _ErstelleDateiname();
            return System.IO.Path.Combine(exportPfad, dateiname);
        }

        private string _ErstelleDateiname()
        {
            return string.Format(_Format, DatumsBereitsteller.Jetzt().ToString("yyyyMMddHHmmss"));
        }

        private string _ErmittleDenExportPfad(ServerParameter parameter)
        {
            // The empty default sends a missing option into the throw below, which Erstelle
            // catches and reports as an empty result.
            string transfer = _OptiService.HoleStringWertMitDefault(parameter,
                OptiParameter.Allg_Transferpfad, string.Empty);
            if (string.IsNullOrEmpty(transfer))
                throw new System.IO.InvalidDataException("Der Transferpfad konnte nicht ermittelt werden.");

            return System.IO.Path.Combine(transfer, "Seak");
        }
    }
}

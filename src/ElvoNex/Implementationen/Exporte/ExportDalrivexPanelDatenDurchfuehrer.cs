/*
 * Runs a Dalrivex panel export in three stages. It first adjusts the Exlo start values for the
 * export type, then lets the type-specific data creator from the factory find and write the data.
 * It uploads the transfer directory only when that step reports no error. For ANWRINVRPT it sets
 * the end of the period and for ANWRSLSRPT the start; other types keep their values.
 */
using System;
using System.IO;
using GlobaleDefinitionen;
using Implementationen;

namespace ElvoNex.Implementationen.Exporte
{
    public class ExportDalrivexPanelDatenDurchfuehrer : ExportDurchfuehrer<DalrivexPanelDaten>
    {
        public ExportDalrivexPanelDatenDurchfuehrer() : this(new ExportFabrik(), new OptiImplementation())
        {
            
        }

        /// <summary>
        /// A replaceable clock that supplies the period end for inventory exports after the first
        /// one.
        /// </summary>
        public Func<DateTime> AktuellesDatum = () => DateTime.Now;
        /// <summary>
        /// The option key read for the period date, with a fixed default date when the option is
        /// not set.
        /// </summary>
        private const int _OptionBisDatumErsterInvRpt = 5150;
        private readonly IOptiService _OptiService;

        public ExportDalrivexPanelDatenDurchfuehrer(IFabrik exportFabrik, IOptiService optiService) : base(exportFabrik)
        {
            _OptiService = optiService;
        }

        public override void ErstelleFuer(ServerParameter parameter, Exli export, string transferpfad, Exlo startwerte)
        {
            // The start values are changed in place before the data is gathered, so the data
            // creator sees the adjusted period.
            _Pruefe(parameter, export, startwerte);
            var fehler = _ErmittleUndSchreibeExportdaten(parameter, export, transferpfad, startwerte);
            // On an error the method returns quietly and nothing is uploaded.
            if (fehler.HatFehler())
            {
                return;
            }
            _LadeVerzeichnisHoch(parameter, transferpfad, export);
        }

        private void _Pruefe(ServerParameter parameter, Exli export, Exlo startwerte)
        {
            if (_IstDalrivexPanelInventoryReport(export))
            {
                _PruefeParameterFuerInventoryReport(parameter, startwerte);
            }
            else if (_IstDalrivexPanelSalesReport(export))
            {
                _PruefeParameterFuerSalesReport(parameter, startwerte);
            }
        }

        private void _PruefeParameterFuerInventoryReport(ServerParameter parameter, Exlo startwerte)
        {
            // The first export ends at the option date; later exports end at the current time.
            startwerte.exlo_zeitraum_bis = _IstErsterInventoryExport(startwerte) ? _ErmittleStartDatumAusOption(parameter) : AktuellesDatum();
        }

        private bool _IstDalrivexPanelInventoryReport(Exli export)
        {
            return export.exli_exporttyp != null && export.exli_exporttyp.Equals(ExportTypen.ANWRINVRPT.ToString());
        }

        private bool _IstErsterInventoryExport(Exlo startwerte)
        {
            // A send date equal to default(DateTime) counts as never sent.
            return startwerte.exlo_sendedatum.Equals(default(DateTime));
        }

        private bool _IstDalrivexPanelSalesReport(Exli export)
        {
            return export.exli_exporttyp != null && export.exli_exporttyp.Equals(ExportTypen.ANWRSLSRPT.ToString());
        }

        private void _PruefeParameterFuerSalesReport(ServerParameter parameter, Exlo startwerte)
        {
            // Sales reports always start at the option date, regardless of earlier sends.
            startwerte.exlo_zeitraum_von = _ErmittleStartDatumAusOption(parameter);
        }

        private DateTime _ErmittleStartDatumAusOption(ServerParameter parameter)
        {
            return _OptiService.HoleDateTimeWertMitDefault(parameter, _OptionBisDatumErsterInvRpt,
                new DateTime(2014, 1, 1));
        }

        private FehlerObjekt _ErmittleUndSchreibeExportdaten(ServerParameter parameter, Exli export, string transferpfad, Exlo startwerte)
        {
            var exportdatenErsteller = _ExportFabrik.Erzeuge<IExportdatenErsteller<DalrivexPanelDaten>>(export.exli_exporttyp);
            return exportdatenErsteller.ErmittleUndSchreibeDatenFuer(parameter, export, startwerte, transferpfad);
        }

        private void _LadeVerzeichnisHoch(ServerParameter parameter, string transferpfad, Exli export)
        {
            // For example, path "T", group "G" and type "ANWRINVRPT" combine to T/G/ANWRINVRPT,
            // using the platform's separator.
            var verzeichnisOhneDateiname = Path.Combine(transferpfad, export.exli_exportgruppe, export.exli_exporttyp);
            var hochlader = _ExportFabrik.Erzeuge<IVerzeichnisHochlader>(export.exli_exporttyp);
            hochlader.LadeVerzeichnisHoch(parameter, verzeichnisOhneDateiname);
        }
    }
}

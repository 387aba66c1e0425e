using System.Collections.Generic;
using System.Globalization;

using ElvoNex.Datenzugriff;
using ElvoNex.Implementationen.Edifact;

using Implementationen;

using GlobaleDefinitionen;

using GlobaleDefinitionen.Extensions;



namespace ElvoNex.Implementationen.Exporte.BRINENEX.InventoryReport
{
    /// <summary>
    /// Builds an INVRPT inventory report: header segments once per message, then four segments per
    /// booking.
    /// </summary>
    public class NachrichtenErsteller
        : InvRptNachrichtenErstellerBasis
    {
        protected override void _ErstelleNachrichtenKopf(IList<ExportAuswertungsdaten> auswertungsdaten, 
                                                         string hauswaehrung, 
                                                         int dateinr,
                                                         int nachrichtennr,
                                                         string mandantengln)
        {
            _Segmente.Add(new UnhSegment(nachrichtennr.ToString(CultureInfo.InvariantCulture)));
            _Segmente.Add(new BgmSegment(BgmTyp.Lagerbestandsbericht, nachrichtennr.ToString(CultureInfo.InvariantCulture)));
            _Segmente.Add(new DtmSegment(Datumstyp.ErstellungDesExportsLang, AktuellesDatum()));
            // The stock date is taken from the report data, not the current date.
            _Segmente.Add(new DtmSegment(Datumstyp.Bestand, _ErmittleReportStartDatum(auswertungsdaten)));
            _Segmente.Add(new NadSegment(Partnertyp.Haendler, mandantengln));
            _Segmente.Add(new NadSegment(Partnertyp.Hersteller, _ErmitteleHerstellerGln(auswertungsdaten)));
            _Segmente.Add(new NadSegment(Partnertyp.Filiale, _ErmitteleFilialGln(auswertungsdaten)));
           }

        protected override void _ErstelleVorgang(ExportAuswertungsdaten buchung, int zaehler)
        {
            // Action code 4 is sent on every line item.
            _Segmente.Add(new LinSegment(buchung, zaehler){Aktion = "4"});
            _Segmente.Add(new QtySegment(buchung));
            // Two price segments per line: target sales price and dealer purchase price, both
            // without VAT.
            _Segmente.Add(new PriSegment(Preistyp.VkSollOhneMwSt,buchung));
            _Segmente.Add(new PriSegment(Preistyp.HaendlerEkOhneMwSt,buchung));
        }

    }


    /// <summary>
    /// Builds BRINENEX file names for inventory reports; the four placeholders are filled by the base
    /// class.
    /// </summary>
    public class DateinamenErsteller 
        : DateinamenErstellerBrinenexBasis
    {
        public DateinamenErsteller()
            : this(new EcclImplementation())
        {
        }

        protected DateinamenErsteller(IEcclService ecclService)
            : base(ecclService)
        {
            _Format = "{0}_{1}_{2}_INVRPT_{3}.EDI";
        }
    }


    /// <summary>
    /// Default wiring for the inventory report export; the second constructor allows injecting each
    /// dependency.
    /// </summary>
    public class ExportErzeuger
      : ExportAuswertungsdatenErzeugerBasis
    {
        public ExportErzeuger()
            : base(new MansImplementation(),
                   new ExloImplementation(),
                   Fabriken.BasisFabrik().Erzeuge<IDateiSchreiber>(),
                   new Report(),
                   new ExportNummernErmittler(),
                   new DateinamenErsteller())
        {
        }

        public ExportErzeuger(IMansService mansService, 
                              IExloService exloService, 
                              IDateiSchreiber dateiSchreiber, 
                              IReport report,
                              IExportNummernErmittler exportNummernErmittler,
                              IDateinamenErsteller dateinamenErsteller) 
            : base(mansService, exloService, dateiSchreiber, report, exportNummernErmittler, dateinamenErsteller)
        {
        }
    }
}

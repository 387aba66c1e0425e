/*
 * Hands out export components by key. A report key string picks a family of runner, data creator,
 * generator, filter creator and directory uploader. A Tasks value picks a task runner, and the
 * parameterless call serves a CSV file creator. Every branch compares the requested T by exact
 * type equality, so asking for a concrete class or a base interface yields null. Uploaders and the
 * CSV creator come from static delegate fields shared by every factory instance; code in the
 * assembly can replace them, and Reset restores the defaults. Unknown keys, tasks and types all
 * end in null, so callers must check the result.
 */
using System;
using Implementationen;


using GlobaleDefinitionen;

using ElvoNex.Implementationen.Exporte.BTE.SalesReport;
using ElvoNex.Implementationen.Exporte.BTE.InventoryUReport;
using ElvoNex.Implementationen.Exporte.BTE.InventoryReport;

namespace ElvoNex.Implementationen.Exporte
{
    public class ExportFabrik : GlobaleDefinitionen.IFabrik
    {
        /// <summary>
        /// Each delegate builds one report family's directory uploader. The family methods invoke
        /// it on every request, so a replacement changes what every ExportFabrik instance returns
        /// until Reset or another assignment.
        /// </summary>
        internal static Func<GlobaleDefinitionen.IVerzeichnisHochlader> _BrinenexSlsReportVerzeichnisHochlader = () => new BRINENEX.SalesReport.ReportVerzeichnisHochlader();
        internal static Func<GlobaleDefinitionen.IVerzeichnisHochlader> _BrinenexInvReportVerzeichnisHochlader = () => new BRINENEX.InventoryReport.ReportVerzeichnisHochlader();
        internal static Func<GlobaleDefinitionen.IVerzeichnisHochlader> _BrinenexInvUReportVerzeichnisHochlader = () => new BRINENEX.InventoryUReport.ReportVerzeichnisHochlader();
        internal static Func<GlobaleDefinitionen.IVerzeichnisHochlader> _TelviniaSlsReportVerzeichnisHochlader = () => new TELVINIA.SalesReport.ReportVerzeichnisHochlader();
        internal static Func<GlobaleDefinitionen.IVerzeichnisHochlader> _TelviniaInvReportVerzeichnisHochlader = () => new TELVINIA.InventoryReport.ReportVerzeichnisHochlader();
        internal static Func<GlobaleDefinitionen.IVerzeichnisHochlader> _DalrivexInvReportVerzeichnisHochlader = () => new DalrivexPanel.InventoryReport.ReportVerzeichnisHochlader();
        internal static Func<GlobaleDefinitionen.IVerzeichnisHochlader> _DalrivexSlsReportVerzeichnisHochlader = () => new DalrivexPanel.SalesReport.ReportVerzeichnisHochlader();
        /// <summary>
        /// Only the parameterless Erzeuge reads this delegate. It is invoked per request, so by
        /// default each call gets a new CsvDateiErsteller.
        /// </summary>
        internal static Func<ICsvDateiErsteller<DalrivexPanelArtikelCsv>> _CsvDateiErsteller = () => new CsvDateiErsteller<DalrivexPanelArtikelCsv>();
        internal static Func<GlobaleDefinitionen.IVerzeichnisHochlader> _BteInvReportVerzeichnisHochlader = () => new BTE.InventoryReport.BteInvRptVerzeichnisHochlader();
        internal static Func<GlobaleDefinitionen.IVerzeichnisHochlader> _BteSlsReportVerzeichnisHochlader = () => new BTE.SalesReport.BteSlsRptVerzeichnisHochlader();
        internal static Func<GlobaleDefinitionen.IVerzeichnisHochlader> _BteInvUReportVerzeichnisHochlader = () => new BTE.InventoryUReport.BteInvURptVerzeichnisHochlader();

        /// <summary>
        /// Reassigns all eleven delegate fields to the same lambdas as their initialisers, undoing
        /// any replacement. It touches no instance state, so existing factories see the defaults at
        /// once.
        /// </summary>
        public static void Reset()
        {
            _BrinenexSlsReportVerzeichnisHochlader = () => new BRINENEX.SalesReport.ReportVerzeichnisHochlader();
            _BrinenexInvReportVerzeichnisHochlader = () => new BRINENEX.InventoryReport.ReportVerzeichnisHochlader();
            _BrinenexInvUReportVerzeichnisHochlader = () => new BRINENEX.InventoryUReport.ReportVerzeichnisHochlader();
            _TelviniaSlsReportVerzeichnisHochlader = () => new TELVINIA.SalesReport.ReportVerzeichnisHochlader();
            _TelviniaInvReportVerzeichnisHochlader = () => new TELVINIA.InventoryReport.ReportVerzeichnisHochlader();
            _DalrivexInvReportVerzeichnisHochlader = () => new DalrivexPanel.InventoryReport.ReportVerzeichnisHochlader();
            _DalrivexSlsReportVerzeichnisHochlader = () => new DalrivexPanel.SalesReport.ReportVerzeichnisHochlader();
            _CsvDateiErsteller = () => new CsvDateiErsteller<DalrivexPanelArtikelCsv>();
            _BteInvReportVerzeichnisHochlader = () => new BTE.InventoryReport.BteInvRptVerzeichnisHochlader();
            _BteSlsReportVerzeichnisHochlader = () => new BTE.SalesReport.BteSlsRptVerzeichnisHochlader();
            _BteInvUReportVerzeichnisHochlader = () => new BTE.InventoryUReport.BteInvURptVerzeichnisHochlader();
        }

        /// <summary>
        /// Only the CSV file creator for DalrivexPanelArtikelCsv is served here; any other T returns
        /// null.
        /// </summary>
        public T Erzeuge<T>() where T : class
        {
            // T must be exactly this interface, so the cast below converts the delegate's own
            // return type to that same type.
            if (typeof(T) == typeof(ICsvDateiErsteller<DalrivexPanelArtikelCsv>))
                return (T)_CsvDateiErsteller();
            return default(T);
        }

        /// <summary>
        /// Has two dispatch modes: a boxed Tasks value selects a task runner, and anything else is
        /// read as a report key string.
        /// </summary>
        public T Erzeuge<T>(object parameter) where T : class
        {
            // This check must come before the string path, because a Tasks value is not a string
            // and would otherwise fall through to the empty key and return null.
            if (parameter is Tasks)
                return _ErzeugeTaskAusfuehrerFuer<T>(parameter);

            T ergebnis = null;
            // A null or non-string parameter becomes the empty key, which matches no case, so the
            // method returns null.
            string paramwert = parameter as string ?? string.Empty;

            // ToUpper makes the key case-insensitive. For example, "bteinvrpt" becomes "BTEINVRPT"
            // and reaches _ErzeugeFuerBteInvRpt, where asking for IVerzeichnisHochlader returns
            // the result of _BteInvReportVerzeichnisHochlader.
            switch(paramwert.ToUpper())
            {
                case "ECCSLSRPT":
                    ergebnis = _ErzeugeFuerBrinenexSlsRpt<T>();
                    break;
                case "ECCINVRPT":
                    ergebnis = _ErzeugeFuerBrinenexInvRpt<T>();
                    break;
                case "DCCSLSRPT":
                    ergebnis = _ErzeugeFuerTelviniaSlsRpt<T>();
                    break;
                case "DCCINVRPT":
                    ergebnis = _ErzeugeFuerTelviniaInvRpt<T>();
                    break;
                // INVRPT and SLSRPT only serve filter creators; asking them for a runner, creator,
                // generator or uploader returns null.
                case "INVRPT":
                    ergebnis = _ErzeugeFuerInvRpt<T>();
                    break;
                case "SLSRPT":
                    ergebnis = _ErzeugeFuerSlsRpt<T>();
                    break;
                // The ANWR keys lead to the DalrivexPanel families, which are keyed on
                // DalrivexPanelDaten rather than ExportAuswertungsdaten.
                case "ANWRINVRPT":
                    ergebnis = _ErzeugeFuerDalrivexInvRpt<T>();
                    break;
                case "ANWRSLSRPT":
                    ergebnis = _ErzeugeFuerDalrivexSlsRpt<T>();
                    break;
                case "ECCINVURPT":
                    ergebnis = _ErzeugeFuerBrinenexInvURpt<T>();
                    break;
                case "BTEINVRPT":
                    ergebnis = _ErzeugeFuerBteInvRpt<T>();
                    break;
                case "BTESLSRPT":
                    ergebnis = _ErzeugeFuerBteSlsRpt<T>();
                    break;
                case "BTEINVURPT":
                    ergebnis = _ErzeugeFuerBteInvURpt<T>();
                    break;
            }

            return ergebnis;
        }

        private T _ErzeugeTaskAusfuehrerFuer<T>(object parameter) where T : class
        {
            // Each case builds a fresh runner and converts it with as, so a runner that does not
            // implement T comes back null. Tasks values without a case also return null.
            switch ((Tasks)parameter)
            {
                case Tasks.SimbaExport:
                    return new SimbaExportTaskAusfuehrer() as T;
                case Tasks.SeakExport:
                    return new SeakExportTaskAusfuehrer() as T;
                case Tasks.TagesumsatzExport:
                    return new TagesumsatzExportTaskAusfuehrer() as T;
                case Tasks.ZukunftPreiseUebergabe:
                    return new ZukunftPreiseTaskAusfuehrer() as T;
                case Tasks.LoQaSqlSkripteAusfuehrung:
                    return new SqlSkriptTaskAusfuehrer() as T;
                case Tasks.NeueBilderHochladen:
                    return new NeueBilderHochladenTaskAusfuehrer() as T;
                case Tasks.LoQaDatenexport:
                    return new LoqaDatenexportTaskAusfuehrer() as T;
            }

            return default(T);
        }

        private T _ErzeugeFuerSlsRpt<T>() where T : class
        {
            // Both filter creators sit under the same key and are told apart only by the data type
            // inside T.
            if (typeof(T) == typeof(IExportdatenFilterErsteller<ExportAuswertungsdaten>))
                return new SlsRptExportdatenFilterErsteller() as T;
            if (typeof(T) == typeof(IExportdatenFilterErsteller<DalrivexPanelDaten>))
                return new SlsRptDalrivexPanelDatenFilterErsteller() as T;
            return default(T);
        }

        private T _ErzeugeFuerInvRpt<T>() where T : class
        {
            if (typeof(T) == typeof(IExportdatenFilterErsteller<ExportAuswertungsdaten>))
                return new InvRptExportdatenFilterErsteller() as T;

            if (typeof(T) == typeof(IExportdatenFilterErsteller<DalrivexPanelDaten>))
                return new InvRptDalrivexPanelDatenFilterErsteller() as T;
            return default(T);
        }

        /// <summary>
        /// The checks run in order and the first exact match wins, each returning a new object per
        /// call. The runner is the same ExportDurchfuehrer&lt;ExportAuswertungsdaten&gt; type used
        /// by every non-Dalrivex report family.
        /// </summary>
        private T _ErzeugeFuerBrinenexSlsRpt<T>() where T : class
        {
            if (typeof(T) == typeof(IExportDurchfuehrer))
                return new ExportDurchfuehrer<ExportAuswertungsdaten>() as T;
            if (typeof(T) == typeof(IExportdatenErsteller<ExportAuswertungsdaten>))
                return new BRINENEX.SalesReport.ExportdatenErsteller() as T;
            if (typeof(T) == typeof(IExportErzeuger<ExportAuswertungsdaten>))
                return new BRINENEX.SalesReport.ExportErzeuger() as T;
            // The direct cast holds because T is exactly IVerzeichnisHochlader in this branch.
            // Going through the static delegate lets a replaced uploader be returned.
            if (typeof(T) == typeof(GlobaleDefinitionen.IVerzeichnisHochlader))
                return (T)_BrinenexSlsReportVerzeichnisHochlader();
            return default(T);
        }

        private T _ErzeugeFuerBrinenexInvRpt<T>() where T : class
        {
            if (typeof(T) == typeof(IExportDurchfuehrer))
                return new ExportDurchfuehrer<ExportAuswertungsdaten>() as T;
            if (typeof(T) == typeof(IExportdatenErsteller<ExportAuswertungsdaten>))
                return new BRINENEX.InventoryReport.ExportdatenErsteller() as T;
            if (typeof(T) == typeof(IExportErzeuger<ExportAuswertungsdaten>))
                return new BRINENEX.InventoryReport.ExportErzeuger() as T;
            if (typeof(T) == typeof(GlobaleDefinitionen.IVerzeichnisHochlader))
                return (T)_BrinenexInvReportVerzeichnisHochlader();
            return default(T);
        }

        private T _ErzeugeFuerTelviniaSlsRpt<T>() where T : class
        {
            if (typeof(T) == typeof(IExportDurchfuehrer))
                return new ExportDurchfuehrer<ExportAuswertungsdaten>() as T;
            if (typeof(T) == typeof(IExportdatenErsteller<ExportAuswertungsdaten>))
                return new TELVINIA.SalesReport.ExportdatenErsteller() as T;
            if (typeof(T) == typeof(IExportErzeuger<ExportAuswertungsdaten>))
                return new TELVINIA.SalesReport.ExportErzeuger() as T;
            if (typeof(T) == typeof(GlobaleDefinitionen.IVerzeichnisHochlader))
                return (T)_TelviniaSlsReportVerzeichnisHochlader();
            return default(T);
        }

        /// <summary>
        /// This follows the same four-way pattern as the other families; only the concrete creator,
        /// generator and uploader delegate differ.
        /// </summary>
        private T _ErzeugeFuerBteSlsRpt<T>() where T : class
        {
            if (typeof(T) == typeof(IExportDurchfuehrer))
                return new ExportDurchfuehrer<ExportAuswertungsdaten>() as T;
            if (typeof(T) == typeof(IExportdatenErsteller<ExportAuswertungsdaten>))
                return new BTE.SalesReport.ExportdatenErsteller() as T;
            if (typeof(T) == typeof(IExportErzeuger<ExportAuswertungsdaten>))
                return new BTE.SalesReport.ExportErzeuger() as T;
            if (typeof(T) == typeof(GlobaleDefinitionen.IVerzeichnisHochlader))
                return (T)_BteSlsReportVerzeichnisHochlader();
            return default(T);
        }

        private T _ErzeugeFuerTelviniaInvRpt<T>() where T : class
        {
            if (typeof(T) == typeof(IExportDurchfuehrer))
                return new ExportDurchfuehrer<ExportAuswertungsdaten>() as T;
            if (typeof(T) == typeof(IExportdatenErsteller<ExportAuswertungsdaten>))
                return new TELVINIA.InventoryReport.ExportdatenErsteller() as T;
            if (typeof(T) == typeof(IExportErzeuger<ExportAuswertungsdaten>))
                return new TELVINIA.InventoryReport.ExportErzeuger() as T;
            if (typeof(T) == typeof(GlobaleDefinitionen.IVerzeichnisHochlader))
                return (T)_TelviniaInvReportVerzeichnisHochlader();
            return default(T);
        }

        /// <summary>
        /// Dalrivex reports work on DalrivexPanelDaten, so their creator and generator are keyed by that
        /// type. Asking for the ExportAuswertungsdaten versions returns null.
        /// </summary>
        private T _ErzeugeFuerDalrivexInvRpt<T>() where T : class
        {
            // Dalrivex reports get their own runner type, ExportDalrivexPanelDatenDurchfuehrer,
            // which is still handed out under the non-generic IExportDurchfuehrer interface.
            if (typeof(T) == typeof(IExportDurchfuehrer))
                return new ExportDalrivexPanelDatenDurchfuehrer() as T;
            if (typeof(T) == typeof(IExportdatenErsteller<DalrivexPanelDaten>))
                return new DalrivexPanel.InventoryReport.ExportdatenErsteller() as T;
            if (typeof(T) == typeof(IExportErzeuger<DalrivexPanelDaten>))
                return new DalrivexPanel.InventoryReport.ExportErzeuger() as T;
            if (typeof(T) == typeof(GlobaleDefinitionen.IVerzeichnisHochlader))
                return (T)_DalrivexInvReportVerzeichnisHochlader();
            return default(T);
        }

        private T _ErzeugeFuerDalrivexSlsRpt<T>() where T : class
        {
            if (typeof(T) == typeof(IExportDurchfuehrer))
                return new ExportDalrivexPanelDatenDurchfuehrer() as T;
            if (typeof(T) == typeof(IExportdatenErsteller<DalrivexPanelDaten>))
                return new DalrivexPanel.SalesReport.ExportdatenErsteller() as T;
            if (typeof(T) == typeof(IExportErzeuger<DalrivexPanelDaten>))
                return new DalrivexPanel.SalesReport.ExportErzeuger() as T;
            if (typeof(T) == typeof(GlobaleDefinitionen.IVerzeichnisHochlader))
                return (T)_DalrivexSlsReportVerzeichnisHochlader();
            return default(T);
        }

        /// <summary>
        /// Unlike BRINENEX and BTE inventory, the U variants also offer a filter creator. BRINENEX and BTE
        /// share the same InvURpt filter.
        /// </summary>
        private T _ErzeugeFuerBrinenexInvURpt<T>() where T : class
        {
            if (typeof(T) == typeof(IExportDurchfuehrer))
                return new ExportDurchfuehrer<ExportAuswertungsdaten>() as T;
            if (typeof(T) == typeof(IExportdatenErsteller<ExportAuswertungsdaten>))
                return new BRINENEX.InventoryUReport.ExportdatenErsteller() as T;
            // Placing this check between creator and generator does not affect the result, because
            // each T matches at most one exact type.
            if (typeof(T) == typeof(IExportdatenFilterErsteller<ExportAuswertungsdaten>))
                return new InvURptExportdatenFilterErsteller() as T;
            if (typeof(T) == typeof(IExportErzeuger<ExportAuswertungsdaten>))
                return new BRINENEX.InventoryUReport.ExportErzeuger() as T;
            if (typeof(T) == typeof(GlobaleDefinitionen.IVerzeichnisHochlader))
                return (T)_BrinenexInvUReportVerzeichnisHochlader();
            return default(T);
        }

        private T _ErzeugeFuerBteInvURpt<T>() where T : class
        {
            if (typeof(T) == typeof(IExportDurchfuehrer))
                return new ExportDurchfuehrer<ExportAuswertungsdaten>() as T;
            if (typeof(T) == typeof(IExportdatenErsteller<ExportAuswertungsdaten>))
                return new BTE.InventoryUReport.ExportdatenErsteller() as T;
            if (typeof(T) == typeof(IExportdatenFilterErsteller<ExportAuswertungsdaten>))
                return new InvURptExportdatenFilterErsteller() as T;
            if (typeof(T) == typeof(IExportErzeuger<ExportAuswertungsdaten>))
                return new BTE.InventoryUReport.ExportErzeuger() as T;
            if (typeof(T) == typeof(GlobaleDefinitionen.IVerzeichnisHochlader))
                return (T)_BteInvUReportVerzeichnisHochlader();
            return default(T);
        }

        private T _ErzeugeFuerBteInvRpt<T>() where T : class
        {
            if (typeof(T) == typeof(IExportDurchfuehrer))
                return new ExportDurchfuehrer<ExportAuswertungsdaten>() as T;
            if (typeof(T) == typeof(IExportdatenErsteller<ExportAuswertungsdaten>))
                return new BTE.InventoryReport.ExportdatenErsteller() as T;
            if (typeof(T) == typeof(IExportErzeuger<ExportAuswertungsdaten>))
                return new BTE.InventoryReport.ExportErzeuger() as T;
            if (typeof(T) == typeof(GlobaleDefinitionen.IVerzeichnisHochlader))
                return (T)_BteInvReportVerzeichnisHochlader();
            return default(T);
        }
    }
}

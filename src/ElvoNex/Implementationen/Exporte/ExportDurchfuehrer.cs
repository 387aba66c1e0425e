using GlobaleDefinitionen;
using GlobaleDefinitionen.Fabriken;

namespace ElvoNex.Implementationen.Exporte
{
    /// <summary>
    /// Resolves the data creator by export type through the factory. transferpfad is not used by
    /// this base version.
    /// </summary>
    public class ExportDurchfuehrer<T> : IExportDurchfuehrer
    {
        protected IFabrik _ExportFabrik;

        public ExportDurchfuehrer() : this(new ExportFabrik())
        {
        }

        public ExportDurchfuehrer(IFabrik exportFabrik)
        {
            _ExportFabrik = exportFabrik;
        }

        public virtual void ErstelleFuer(ServerParameter parameter, Exli export, string transferpfad, Exlo startwerte)
        {
            var exportErsteller = this._ExportFabrik.Erzeuge<IExportdatenErsteller<T>>(export.exli_exporttyp);
            exportErsteller.ErstelleFuer(parameter, export, startwerte);
        }
    }
}

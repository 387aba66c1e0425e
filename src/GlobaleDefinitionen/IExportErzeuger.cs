using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    public interface IExportErzeuger<T>
    {
        /// <summary>
        /// The folder the last file was written to.
        /// </summary>
        string Verzeichnis { get; }

        void Erzeuge(ServerParameter parameter, string transferpfad, Exli export, IList<T> daten);
    }
}

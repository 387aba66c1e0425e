/*
 * Panel export writer: prepare the file, write the header, then the rows, then zip.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IDalrivexPanelExportSchreiber
    {
        void BereiteCsvExportVor(string datei);

        void SchreibeDateikopf();

        void SchreibeCsvZeile(DalrivexPanelDaten daten);

        void PackeUndVerschiebeCsvExport();
    }
}

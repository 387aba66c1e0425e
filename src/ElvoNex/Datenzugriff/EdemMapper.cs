/*
 * Reads upload target rows with an unfiltered select over the whole table and builds each one
 * field by field; no write statements are defined.
 */
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Mapper of the upload targets; they are read only.
    /// </summary>
    public class EdemMapper : DatenMapper<Edem>
    {
        protected override void _DefiniereGenerierteSqlStatements()
        {
            _SqlSelectAlle = @"SELECT * FROM dbo.edem";
        }

        public override Edem ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // Columns are looked up by name, ignoring case. A missing or null column leaves the
            // default, such as 0 for edem_port and null for the strings, and each row is marked
            // Unveraendert.
            return new Edem
            {
                edem_edem = _ErmittleWert<decimal>(datensatz, "edem_edem"),
                edem_format = _ErmittleWert<string>(datensatz, "edem_format"),
                edem_Server1 = _ErmittleWert<string>(datensatz, "edem_server1"),
                edem_port = _ErmittleWert<int>(datensatz, "edem_port"),
                edem_benutzer = _ErmittleWert<string>(datensatz, "edem_benutzer"),
                edem_passwort = _ErmittleWert<string>(datensatz, "edem_passwort"),
                edem_Pfad = _ErmittleWert<string>(datensatz, "edem_pfad"),
                edem_Pfad_bilder = _ErmittleWert<string>(datensatz, "edem_pfad_bilder"),
                Status = ElementStatus.Unveraendert
            };
        }
    }
}

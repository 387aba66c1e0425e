/*
 * Maps rows of dbo.opti to Opti objects and back. The select, update, insert and delete statements
 * are set as strings, each read row becomes an unchanged Opti, and two parameter lists feed the
 * save and delete statements. A row is identified by opti_option together with opti_pcname, and
 * only rows with opti_option above zero are read or removed by the filter statement.
 */
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Mapper of the opti rows.
    /// </summary>
    public class OptiMapper : DatenMapper<Opti>
    {
        protected override void _DefiniereGenerierteSqlStatements()
        {
            // Rows with an option number of zero or below are never loaded.
            _SqlSelectAlle = @"SELECT * FROM dbo.opti WHERE opti_option > 0";
            // The key columns stay in the WHERE clause, so an update can change every column
            // except opti_option and opti_pcname.
            _SqlUpdate = @"UPDATE dbo.opti SET opti_bezeichnung = @OptiBezeichnung, opti_typ = @OptiTyp, opti_wert = @OptiWert, opti_systemweit = @OptiSystemweit, opti_editdat = @OptiEditdat WHERE opti_option = @OptiOption AND opti_pcname = @OptiPcname";
            _SqlInsert = @"INSERT INTO dbo.opti (opti_option, opti_pcname, opti_bezeichnung, opti_typ, opti_wert, opti_systemweit, opti_editdat) VALUES (@OptiOption, @OptiPcname, @OptiBezeichnung, @OptiTyp, @OptiWert, @OptiSystemweit, @OptiEditdat)";
            _SqlDelete = @"DELETE FROM dbo.opti WHERE opti_option = @OptiOption AND opti_pcname = @OptiPcname";
            // The statement holds only the positive-option condition, the same set of rows the
            // select returns.
            _SqlDeleteFuerFilter = @"DELETE FROM dbo.opti WHERE opti_option > 0";
        }

        public override Opti ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            return new Opti
            {
                opti_option = _ErmittleWert<int>(datensatz, "opti_option"),
                opti_pcname = _ErmittleWert<string>(datensatz, "opti_pcname"),
                opti_bezeichnung = _ErmittleWert<string>(datensatz, "opti_bezeichnung"),
                opti_typ = _ErmittleWert<string>(datensatz, "opti_typ"),
                opti_wert = _ErmittleWert<string>(datensatz, "opti_wert"),
                opti_systemweit = _ErmittleWert<bool>(datensatz, "opti_systemweit"),
                opti_editdat = _ErmittleWert<System.DateTime>(datensatz, "opti_editdat"),
                Status = ElementStatus.Unveraendert
            };
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Opti element)
        {
            // A null PC name is sent as an empty string, so the key parameter always carries a
            // value and matches rows stored with an empty name.
            return new[]
            {
                Abfragen.ErzeugeParameter("@OptiOption", element.opti_option),
                Abfragen.ErzeugeParameter("@OptiPcname", element.opti_pcname ?? string.Empty),
                Abfragen.ErzeugeParameter("@OptiBezeichnung", element.opti_bezeichnung),
                Abfragen.ErzeugeParameter("@OptiTyp", element.opti_typ),
                Abfragen.ErzeugeParameter("@OptiWert", element.opti_wert),
                Abfragen.ErzeugeParameter("@OptiSystemweit", element.opti_systemweit),
                Abfragen.ErzeugeParameter("@OptiEditdat", element.opti_editdat)
            };
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Opti element)
        {
            // Only the two key columns are needed to delete, and the same null-to-empty rule as
            // for saving keeps both lists pointing at the same row.
            return new[]
            {
                Abfragen.ErzeugeParameter("@OptiOption", element.opti_option),
                Abfragen.ErzeugeParameter("@OptiPcname", element.opti_pcname ?? string.Empty)
            };
        }
    }
}

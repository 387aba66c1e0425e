/*
 * Maps rows of the dbo.eccl table to Eccl objects and back for the DatenMapper base, keyed by the
 * eccl_gln column. The overrides supply the SQL text, the key check before writes, the
 * row-to-object conversion, the parameter arrays bound to the statements, and the validation whose
 * result is kept in AktuelleFehlermeldungen.
 */
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public class EcclMapper : DatenMapper<Eccl>, IEcclMapper
    {
        #region SqlStatements

        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            _SqlSelectKurzliste = @"SELECT eccl_id FROM dbo.eccl WHERE eccl_gln = @eccl_gln";
        }

        protected override void _DefiniereGenerierteSqlStatements()
        {
            _SqlSelectAlle = @"SELECT * FROM dbo.eccl ";
            // Select, delete and update all find the row by @EcclGln alone, so the GLN must
            // identify a single row. The parameter names used here must match the ones built in
            // the two parameter-list methods below.
            _SqlSelectEinen = @"SELECT * FROM dbo.eccl WHERE eccl_gln = @EcclGln";
            _SqlDelete = @"DELETE FROM dbo.eccl WHERE eccl_gln = @EcclGln";

            _SqlUpdate = @" UPDATE dbo.eccl    SET eccl_id = @EcclId,        eccl_bez = @EcclBez WHERE eccl_gln = @EcclGln";

            _SqlInsert = @"INSERT dbo.eccl (eccl_gln, eccl_id, eccl_bez) VALUES (@EcclGln, @EcclId, @EcclBez)";

            _SqlDeleteFuerFilter = @"DELETE FROM dbo.eccl ";
        }
        #endregion

        #region Methodengerüste


        protected override void _PruefeSchluesselFelder(Eccl element)
        {
            // A null, empty or whitespace-only GLN is rejected with an ArgumentException, because
            // it is the only key column.
            if (string.IsNullOrWhiteSpace(element.eccl_gln))
            {
                throw new System.ArgumentException();
            }
        }

        public override Eccl ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // Objects built from a record start as Unveraendert, so an element that has just been
            // loaded is not treated as changed.
            return new Eccl
            {
                eccl_gln = _ErmittleWert<string>(datensatz, "eccl_gln"),
                eccl_id = _ErmittleWert<string>(datensatz, "eccl_id"),
                eccl_bez = _ErmittleWert<string>(datensatz, "eccl_bez"),
                Status = ElementStatus.Unveraendert
            };
        }
        #endregion

        #region Speichermethoden

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Eccl element)
        {
            return new[]
            {
                Abfragen.ErzeugeParameter("@EcclGln", element.eccl_gln),
                Abfragen.ErzeugeParameter("@EcclId", element.eccl_id),
                Abfragen.ErzeugeParameter("@EcclBez", element.eccl_bez)
            };
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Eccl element)
        {
            return new[] { Abfragen.ErzeugeParameter("@EcclGln", element.eccl_gln) };
        }

        protected override void _SetzeAktuelleFehlermeldungenFuer(Eccl element)
        {
            AktuelleFehlermeldungen = new EcclPruefung().Pruefe(element);
        }

        #endregion
    }
}

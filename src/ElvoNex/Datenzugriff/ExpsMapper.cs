/*
 * Reads and writes rows of dbo.exps for the generic DatenMapper base class. The overrides supply
 * the SQL texts, the key check, the conversion of a data record into an Exps object and the
 * parameter arrays that fill the SQL placeholders. A row is identified by mandant, lfdnr, key_fili
 * and kasse, and the select-one, update and delete statements all filter on these four. The class
 * also adds a grouped query that returns the latest export number for each branch and register.
 */
using System.Collections.ObjectModel;
using System.Data;

using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    ///   Mapper und Datenzugriffsklasse für das Datenobjekt <see cref="Exps"/>.
    /// </summary>
    public class ExpsMapper : DatenMapper<Exps>, IExpsMapper
    {
        /// <summary>
        /// Holds the grouped query set in _DefiniereZusaetzlicheSqlStatements, and stays null until
        /// that override has run.
        /// </summary>
        private string _SqlSelectLetztenExport;

        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            _SqlSelectKurzliste = @"SELECT exps_mandant FROM dbo.exps WHERE exps_mandant = @Mandant";

            // For each pair of exps_key_fili and exps_kasse of the mandant, this returns the
            // highest exps_lfdnr. With rows (fili, kasse, lfdnr) of (1,2,5), (1,2,7) and (1,3,4),
            // the result is lfdnr 7 for fili 1 kasse 2 and lfdnr 4 for fili 1 kasse 3.
            _SqlSelectLetztenExport = @"SELECT MAX(exps_lfdnr) AS exps_lfdnr, exps_key_fili, exps_kasse 
                                          FROM dbo.exps 
                                         WHERE exps_mandant = @Mandant 
                                      GROUP BY exps_key_fili, exps_kasse";
        }

        public ObservableCollection<Exps> HoleLetzteExporte(ServerParameter serverParameter, System.Collections.Generic.IList<Filterkriterium> filter)
        {
            // Runs the grouped query through the inherited _HoleAlleFuerFilter with a new, empty
            // criteria list, then wraps the returned rows in an ObservableCollection.
            return new ObservableCollection<Exps>(_HoleAlleFuerFilter(serverParameter, new System.Collections.Generic.List<Filterkriterium>(), _SqlSelectLetztenExport));
        }

        protected override void _DefiniereGenerierteSqlStatements()
        {
            _SqlSelectAlle =
                @"SELECT * FROM dbo.exps WHERE exps_mandant = @Mandant";

            // The @Exps placeholder names here and in the other keyed statements must match the
            // names built by the two parameter-list methods below.
            _SqlSelectEinen =
                @"SELECT * FROM exps WHERE exps_mandant = @ExpsMandant   AND exps_lfdnr = @ExpsLfdnr   AND exps_key_fili = @ExpsKeyFili   AND exps_kasse = @ExpsKasse";

            _SqlDelete =
                @"DELETE FROM exps WHERE exps_mandant = @ExpsMandant   AND exps_lfdnr = @ExpsLfdnr   AND exps_key_fili = @ExpsKeyFili   AND exps_kasse = @ExpsKasse";

            _SqlUpdate =
                @" UPDATE exps    SET exps_exportdatum = @ExpsExportdatum,        exps_dateiname = @ExpsDateiname WHERE exps_mandant = @ExpsMandant   AND exps_lfdnr = @ExpsLfdnr   AND exps_key_fili = @ExpsKeyFili   AND exps_kasse = @ExpsKasse";

            _SqlInsert =
                @"INSERT exps (exps_mandant, exps_lfdnr, exps_key_fili, exps_kasse,   exps_exportdatum, exps_dateiname) VALUES (@ExpsMandant, @ExpsLfdnr, @ExpsKeyFili, @ExpsKasse,   @ExpsExportdatum, @ExpsDateiname)";

            // Removes every exps row of the mandant, not a single export.
            _SqlDeleteFuerFilter = @"DELETE FROM exps WHERE exps_mandant = @Mandant";
        }

        protected override void _PruefeSchluesselFelder(Exps element)
        {
            // Only mandant and kasse are tested. Both are bytes, so the check rejects just the
            // value zero, and lfdnr and key_fili are not checked here.
            if (element.exps_mandant <= 0 || element.exps_kasse <= 0)
            {
                throw new System.ArgumentException();
            }
        }

        public override Exps ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // The column names must match the table columns returned by SELECT *. The object is
            // marked ImServerGespeichert because it comes from the database.
            return new Exps
            {
                exps_mandant = _ErmittleWert<byte>(datensatz, "exps_mandant"),
                exps_lfdnr = _ErmittleWert<int>(datensatz, "exps_lfdnr"),
                exps_key_fili = _ErmittleWert<int>(datensatz, "exps_key_fili"),
                exps_kasse = _ErmittleWert<byte>(datensatz, "exps_kasse"),
                exps_exportdatum = _ErmittleWert<System.DateTime>(datensatz, "exps_exportdatum"),
                exps_dateiname = _ErmittleWert<string>(datensatz, "exps_dateiname"),
                Status = ElementStatus.ImServerGespeichert
            };
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Exps element)
        {
            return new[]
            {
                Abfragen.ErzeugeParameter("@ExpsMandant", element.exps_mandant),
                Abfragen.ErzeugeParameter("@ExpsLfdnr", element.exps_lfdnr),
                Abfragen.ErzeugeParameter("@ExpsKeyFili", element.exps_key_fili),
                Abfragen.ErzeugeParameter("@ExpsKasse", element.exps_kasse),
                Abfragen.ErzeugeParameter("@ExpsExportdatum", element.exps_exportdatum),
                Abfragen.ErzeugeParameter("@ExpsDateiname", element.exps_dateiname)
            };
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Exps element)
        {
            // Supplies only the four key fields, which are exactly the placeholders used by
            // _SqlDelete.
            return new[]
            {
                Abfragen.ErzeugeParameter("@ExpsMandant", element.exps_mandant),
                Abfragen.ErzeugeParameter("@ExpsLfdnr", element.exps_lfdnr),
                Abfragen.ErzeugeParameter("@ExpsKeyFili", element.exps_key_fili),
                Abfragen.ErzeugeParameter("@ExpsKasse", element.exps_kasse)
            };
        }

        protected override void _SetzeAktuelleFehlermeldungenFuer(Exps element)
        {
            AktuelleFehlermeldungen =
                new ExpsPruefung().Pruefe(element);
        }
    }
}

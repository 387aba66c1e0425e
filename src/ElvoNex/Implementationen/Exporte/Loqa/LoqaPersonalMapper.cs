/*
 * Reads the staff master data for the Loqa export and maps each record to a LoqaPersonal.
 * _DefiniereZusaetzlicheSqlStatements sets the query text. ErmittlePersonalStammdaten binds the
 * Mandant and the last run time and runs the query through the DatenMapperDto base. The base hands
 * each record to ErzeugeDatenObjektAus. The key check and generated-statement hooks are left
 * empty.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte.Loqa
{
    public class LoqaPersonalMapper : DatenMapperDto<LoqaPersonal>, ILoqaPersonalMapper
    {
        private string _SqlStatementErmittleLoqaPersonalStammdatenListe;

        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            // Selects staff with a positive number that are not deleted and have no exit date or
            // one after the last run, and whose staff or address row was edited after it. The
            // inner joins drop staff without a matching address (adre_typ 4, adre_ansart 1),
            // salutation or branch.
            _SqlStatementErmittleLoqaPersonalStammdatenListe =@"SELECT pers_pers, pers_key_fili, pers_austr_datum, adre_name2, adre_name1, adre_anre, anre_Kurz, adre_Initials
                                                                    FROM dbo.pers
                                                                         JOIN dbo.adre ON pers_mandant = adre_mandant AND pers_key_pers = adre_key_adre AND adre_typ = 4 AND adre_ansart = 1
                                                                         JOIN dbo.Anre ON adre_mandant = anre_mandant AND adre_anre = anre_Anre
                                                                         JOIN dbo.fili ON pers_mandant = fili_mandant AND pers_key_fili = fili_key_fili
                                                                     WHERE pers_mandant = @Mandant
                                                                       AND pers_deldat IS NULL
                                                                       AND pers_pers > 0
                                                                       AND (pers_austr_datum IS NULL OR pers_austr_datum > @DatumLetzteAusfuehrung)
                                                                       AND (pers_editdat > @DatumLetzteAusfuehrung OR adre_editdat > @DatumLetzteAusfuehrung);";
        }

        public IList<LoqaPersonal> ErmittlePersonalStammdaten(ServerParameter serverparameter, DateTime letzteAusfuehrung)
        {
            IDataParameter[] parameters = _ErstelleParameter(serverparameter, letzteAusfuehrung);
            var personalStammdaten = _HoleElementeFuer(serverparameter, _SqlStatementErmittleLoqaPersonalStammdatenListe, parameters);
            // Never returns null; a null result from the base becomes an empty list.
            return personalStammdaten ?? new List<LoqaPersonal>();
        }

        public override LoqaPersonal ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // pers_pers is read as decimal and cast to int, so 1042.0 gives 1042. active is 1 only
            // when there is no exit date, so staff who leave after the last run are sent with
            // active 0. Initials longer than four characters become empty ("ABCDE" gives "", "AB"
            // stays). A null value stays null, since null?.Length > 4 is false.
            return new LoqaPersonal()
            {
                assistantId = (int)_ErmittleWert<Decimal>(datensatz, "pers_pers"),
                active = _ErmittleWert<DateTime?>(datensatz, "pers_austr_datum") == null ? 1 : 0,
                storeNumber = _ErmittleWert<int>(datensatz, "pers_key_fili"),
                firstName = _ErmittleWert<string>(datensatz, "adre_name2"),
                lastName = _ErmittleWert<string>(datensatz, "adre_name1"),
                initials = _ErmittleWert<string>(datensatz, "adre_Initials")?.Length > 4 ? String.Empty : _ErmittleWert<string>(datensatz, "adre_Initials")
            };
        }

        /// <summary>
        /// The names must match the placeholders in the query; the Mandant comes from the server
        /// parameter.
        /// </summary>
        protected IDataParameter[] _ErstelleParameter(ServerParameter serverParameter, DateTime letzteAusfuehrung)
        {
            return new IDataParameter[]
            {
                Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant), 
                Abfragen.ErzeugeParameter("@DatumLetzteAusfuehrung", letzteAusfuehrung), 
            };
        }

        protected override void _PruefeSchluesselFelder(LoqaPersonal element)
        {
        }

        protected override void _DefiniereGenerierteSqlStatements()
        {
            
        }
    }
}

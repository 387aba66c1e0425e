/*
 * Maps the daily sales rows of dbo.taum to Taum objects and back, one client at a time. The select
 * joins the branch and staff tables to add their numbers as Filiale and Personal; these are only
 * read and are written by neither update nor insert. Rows are keyed by taum_id together with
 * taum_mandant, and the mapper's current error messages are set from a TaumPruefung check of the
 * element.
 */
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Mapper of the daily sales rows (taum), with the branch number fili_fili and the staff
    /// number pers_pers.
    /// </summary>
    public class TaumMapper : DatenMapper<Taum>, ITaumMapper
    {
        protected override void _DefiniereGenerierteSqlStatements()
        {
            // LEFT JOIN keeps sales rows whose branch or staff key has no match, and for them
            // fili_fili and pers_pers come back as NULL. Both joins also match on the client, so a
            // key never picks up another client's branch or staff.
            _SqlSelectAlle = @"SELECT taum.*, fili_fili, pers_pers
  FROM dbo.taum
  LEFT JOIN dbo.fili ON fili_mandant = taum_mandant AND fili_key_fili = taum_key_fili
  LEFT JOIN dbo.pers ON pers_mandant = taum_mandant AND pers_key_pers = taum_key_pers
 WHERE taum_mandant = @Mandant";
            // taum_id and taum_mandant stay in the WHERE clause, so every other taum column can
            // change.
            _SqlUpdate = @"UPDATE dbo.taum SET taum_datum = @TaumDatum, taum_key_fili = @TaumKeyFili, taum_kasse = @TaumKasse, taum_wgru_warengrp = @TaumWgruWarengrp, taum_bonnr = @TaumBonnr, taum_key_pers = @TaumKeyPers, taum_vk_ist = @TaumVkIst, taum_ek_netto = @TaumEkNetto, taum_menge = @TaumMenge, taum_key_agru = @TaumKeyAgru, taum_lianr = @TaumLianr WHERE taum_id = @TaumId AND taum_mandant = @TaumMandant";
            // taum_id is inserted from the element, so the caller supplies the id value.
            _SqlInsert = @"INSERT INTO dbo.taum (taum_id, taum_mandant, taum_datum, taum_key_fili, taum_kasse, taum_wgru_warengrp, taum_bonnr, taum_key_pers, taum_vk_ist, taum_ek_netto, taum_menge, taum_key_agru, taum_lianr) VALUES (@TaumId, @TaumMandant, @TaumDatum, @TaumKeyFili, @TaumKasse, @TaumWgruWarengrp, @TaumBonnr, @TaumKeyPers, @TaumVkIst, @TaumEkNetto, @TaumMenge, @TaumKeyAgru, @TaumLianr)";
            _SqlDelete = @"DELETE FROM dbo.taum WHERE taum_id = @TaumId AND taum_mandant = @TaumMandant";
            // Removes every taum row of the client passed as @Mandant.
            _SqlDeleteFuerFilter = @"DELETE FROM dbo.taum WHERE taum_mandant = @Mandant";
        }

        /// <summary>
        /// Nullable targets keep NULL columns as null, while taum_id and taum_mandant are read as
        /// non-nullable.
        /// </summary>
        public override Taum ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // Filiale and Personal come from the joined columns, not from taum itself.
            return new Taum
            {
                taum_id = _ErmittleWert<int>(datensatz, "taum_id"),
                taum_mandant = _ErmittleWert<byte>(datensatz, "taum_mandant"),
                taum_datum = _ErmittleWert<System.DateTime?>(datensatz, "taum_datum"),
                taum_key_fili = _ErmittleWert<int?>(datensatz, "taum_key_fili"),
                taum_kasse = _ErmittleWert<byte?>(datensatz, "taum_kasse"),
                taum_wgru_warengrp = _ErmittleWert<string>(datensatz, "taum_wgru_warengrp"),
                taum_bonnr = _ErmittleWert<string>(datensatz, "taum_bonnr"),
                taum_key_pers = _ErmittleWert<int?>(datensatz, "taum_key_pers"),
                taum_vk_ist = _ErmittleWert<decimal?>(datensatz, "taum_vk_ist"),
                taum_ek_netto = _ErmittleWert<decimal?>(datensatz, "taum_ek_netto"),
                taum_menge = _ErmittleWert<int?>(datensatz, "taum_menge"),
                taum_key_agru = _ErmittleWert<int?>(datensatz, "taum_key_agru"),
                taum_lianr = _ErmittleWert<string>(datensatz, "taum_lianr"),
                Filiale = _ErmittleWert<decimal>(datensatz, "fili_fili"),
                Personal = _ErmittleWert<decimal>(datensatz, "pers_pers"),
                Status = ElementStatus.Unveraendert
            };
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Taum element)
        {
            // The parameter names match the placeholders of both the update and the insert, so one
            // list serves both.
            return new[]
            {
                Abfragen.ErzeugeParameter("@TaumId", element.taum_id),
                Abfragen.ErzeugeParameter("@TaumMandant", element.taum_mandant),
                Abfragen.ErzeugeParameter("@TaumDatum", element.taum_datum),
                Abfragen.ErzeugeParameter("@TaumKeyFili", element.taum_key_fili),
                Abfragen.ErzeugeParameter("@TaumKasse", element.taum_kasse),
                Abfragen.ErzeugeParameter("@TaumWgruWarengrp", element.taum_wgru_warengrp),
                Abfragen.ErzeugeParameter("@TaumBonnr", element.taum_bonnr),
                Abfragen.ErzeugeParameter("@TaumKeyPers", element.taum_key_pers),
                Abfragen.ErzeugeParameter("@TaumVkIst", element.taum_vk_ist),
                Abfragen.ErzeugeParameter("@TaumEkNetto", element.taum_ek_netto),
                Abfragen.ErzeugeParameter("@TaumMenge", element.taum_menge),
                Abfragen.ErzeugeParameter("@TaumKeyAgru", element.taum_key_agru),
                Abfragen.ErzeugeParameter("@TaumLianr", element.taum_lianr)
            };
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Taum element)
        {
            // The delete needs only the two key columns.
            return new[]
            {
                Abfragen.ErzeugeParameter("@TaumId", element.taum_id),
                Abfragen.ErzeugeParameter("@TaumMandant", element.taum_mandant)
            };
        }

        protected override void _SetzeAktuelleFehlermeldungenFuer(Taum element)
        {
            // A new TaumPruefung instance checks each element, and its result replaces the
            // previous messages instead of adding to them.
            AktuelleFehlermeldungen = new TaumPruefung().Pruefe(element);
        }
    }
}

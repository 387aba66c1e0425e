/*
 * Reads store master data with address for the export, using two variants of one shared query. One
 * variant returns stores that are not deleted, the other returns stores deleted after a given
 * date. _DefiniereZusaetzlicheSqlStatements must run before either Ermittle method, since both
 * pass its fields to _HoleElementeFuer. ErzeugeDatenObjektAus turns each row into a LoqaFiliale
 * and derives the location type from two flags.
 */
using System;
using System.Collections.Generic;
using System.Data;
using GlobaleDefinitionen;
using ElvoNex.Datenzugriff;

namespace ElvoNex.Implementationen.Exporte.Loqa
{
    ///<inheritdoc cref="ElvoNex.Implementationen.Exporte.Loqa.ILoqaFilialMapper" />
    ///<inheritdoc cref="ElvoNex.Datenzugriff.DatenMapperDto" />
    public class LoqaFilialMapper : DatenMapperDto<LoqaFiliale>, ILoqaFilialMapper
    {
        #region Deklarationen

        private string _BaseSelectStatement;
        private string _SqlStatementErmittleLoqaFilialDaten;
        private string _SqlStatementErmittleGeloeschteLoqaFilialDaten;

        #endregion

        #region generische Methodenimplementierungen

        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            // The LEFT JOIN keeps stores without a matching address row; their adre_ columns are
            // then NULL.
            _BaseSelectStatement = "SELECT fili_fili, fili_key_fili, fili_aktiv, fili_ilnummer, fili_kurz, fili_memo, fili_leitwaer, fili_onlinefiliale, fili_ztlg, fili_kommissionslager, fili_editdat, fili_deldat, adre_land, adre_ort, adre_plz, adre_strasse, adre_Hausnummer, adre_telefon, adre_email, adre_memo, adre_editdat FROM dbo.fili LEFT JOIN dbo.adre ON fili_mandant = adre_mandant AND fili_key_fili = adre_key_adre AND adre_typ = 3 AND adre_ansart = 1 WHERE fili_mandant = @Mandant AND fili_aktiv = 1 AND fili_onlinefiliale <> 1";
            _SqlStatementErmittleLoqaFilialDaten = _BaseSelectStatement+" AND fili_deldat IS NULL";
            // Only stores whose fili_deldat is later than @DatumLetzteAusfuehrung are returned, so
            // the result covers deletions after the given date.
            _SqlStatementErmittleGeloeschteLoqaFilialDaten = _BaseSelectStatement+" AND fili_deldat IS NOT NULL AND fili_deldat > @DatumLetzteAusfuehrung";
        }

        public IList<LoqaFiliale> ErmittleFilialDaten(ServerParameter parameter)
        {
            var sqlParameter = new IDataParameter[]
            {
                Abfragen.ErzeugeParameter("@Mandant", parameter.Mandant),
            };

            return _HoleElementeFuer(parameter, _SqlStatementErmittleLoqaFilialDaten, sqlParameter);
        }

        public IList<LoqaFiliale> ErmittleGeloeschteFilialDaten(ServerParameter serverparameter, DateTime letzteAusfuehrung)
        {
            var parameter = new IDataParameter[]
            {
                Abfragen.ErzeugeParameter("@Mandant", serverparameter.Mandant),
                Abfragen.ErzeugeParameter("@DatumLetzteAusfuehrung", letzteAusfuehrung)
            };

            IList<LoqaFiliale> loqaFilialDaten = _HoleElementeFuer(serverparameter, _SqlStatementErmittleGeloeschteLoqaFilialDaten, parameter);
            // A null result from _HoleElementeFuer is replaced by an empty list, so this method
            // never returns null.
            return loqaFilialDaten ?? new List<LoqaFiliale>();
        }

        /// <summary>
        /// Erzeugt ein LoqaFiliale-Objekt anhand des DataRecords. Zwingend ist ein passendes SELECT-Statement.
        /// </summary>
        public override LoqaFiliale ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // storeId and storeNumber are both filled from fili_fili, and a null fili_aktiv maps
            // to active 0.
            var loqaFilialDaten = new LoqaFiliale
            {
                storeId = (int)_ErmittleWert<decimal>(datensatz, "fili_fili"),
                active = _ErmittleWert<bool?>(datensatz, "fili_aktiv").GetValueOrDefault() ? 1 : 0,
                storeNumber = (int)_ErmittleWert<decimal>(datensatz, "fili_fili"),
                storeGln = _ErmittleWert<string>(datensatz, "fili_ilnummer"),
                storeName = _ErmittleWert<string>(datensatz, "fili_kurz"),
                storeShortText = _ErmittleWert<string>(datensatz, "fili_memo"),
                storeCountry = _ErmittleWert<string>(datensatz, "adre_land"),
                storeCurrency = _ErmittleWert<string>(datensatz, "fili_leitwaer"),
                storeCity = _ErmittleWert<string>(datensatz, "adre_ort"),
                storePostalCode = _ErmittleWert<string>(datensatz, "adre_plz"),
                storeStreet = _ErmittleWert<string>(datensatz, "adre_strasse"),
                storeHouseNo = _ErmittleWert<string>(datensatz, "adre_Hausnummer"),
                storePhone = _ErmittleWert<string>(datensatz, "adre_telefon"),
                storeEMail = _ErmittleWert<string>(datensatz, "adre_email"),
                storeNotation = _ErmittleWert<string>(datensatz, "adre_memo")
            };

            var fili_ztlg = _ErmittleWert<bool?>(datensatz, "fili_ztlg");
            var fili_kommissionslager = _ErmittleWert<bool>(datensatz, "fili_kommissionslager");
            // && binds tighter than ||, so the store gets type 2 when fili_ztlg is true or when
            // fili_kommissionslager is true; otherwise it gets type 1.
            if (fili_ztlg.HasValue && fili_ztlg.Value || fili_kommissionslager)
            {
                loqaFilialDaten.storeLocationType = 2;
            }
            else
            {
                loqaFilialDaten.storeLocationType = 1;
            }

            return loqaFilialDaten;
        }

        /// <summary>
        /// Left empty because every statement is built in _DefiniereZusaetzlicheSqlStatements.
        /// </summary>
        protected override void _DefiniereGenerierteSqlStatements()
        {
        }
        #endregion
    }
}

/*
 * Reads the wgru rows of one mandant into LoqaWarengruppe objects: ErmittleWarengruppen binds the
 * mandant and runs the query, and _AktualisiereDatenobjektAus maps each row.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;

#endregion

namespace ElvoNex.Implementationen.Exporte.Loqa
{
    public class LoqaWarengruppenMapper : DatenMapperDto<LoqaWarengruppe>, ILoqaWarengruppenMapper
    {
        protected String _SqlStatementErmittleLoqaWarengruppen;

        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            // CONVERT drops leading zeros while LEN measures the stored text, so a wgru_warengrp
            // of '0102' gives group 102 with layer 4; NOLOCK reads without waiting for locks and
            // may see uncommitted rows.
            _SqlStatementErmittleLoqaWarengruppen = @"
SELECT CONVERT(INT, wgru_warengrp) AS wgru_warengrp, LEN(wgru_warengrp) AS wgru_laenge, wgru_bez
FROM wgru WITH (NOLOCK)
WHERE wgru_mandant = @Mandant";
        }

        public IList<LoqaWarengruppe> ErmittleWarengruppen(ServerParameter serverparameter)
        {
            IDataParameter[] parameter = _ErstelleParameter(serverparameter.Mandant);
            return _HoleElementeFuer(serverparameter, _SqlStatementErmittleLoqaWarengruppen, parameter);
        }

        protected IDataParameter[] _ErstelleParameter(byte mandant)
        {
            return new[]
            {
                Abfragen.ErzeugeParameter("@Mandant", mandant)
            };
        }

        protected override LoqaWarengruppe _AktualisiereDatenobjektAus(IDataRecord datensatz, LoqaWarengruppe element)
        {
            // Builds a fresh object from the three columns and ignores the element passed in.
            return new LoqaWarengruppe
            {
                productGroup = _ErmittleWert<int>(datensatz, "wgru_warengrp"),
                productGroupLayer = _ErmittleWert<int>(datensatz, "wgru_laenge"),
                productGroupDefinition = _ErmittleWert<string>(datensatz, "wgru_bez"),
            };
        }
        /// <summary>
        /// Performs no key check, so every element passes.
        /// </summary>
        protected override void _PruefeSchluesselFelder(LoqaWarengruppe element)
        {
        }
        protected override void _DefiniereGenerierteSqlStatements()
        {
            
        }
    }
}

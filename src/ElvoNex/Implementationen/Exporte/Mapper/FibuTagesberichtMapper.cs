/*
 * Reads closed till daily reports from kasb as Tagesbericht objects. One SQL text is run with the
 * caller's filter through _HoleAlleFuerFilter, and ErzeugeDatenObjektAus maps each row to an
 * object marked ElementStatus.Ok.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ElvoNex.Datenzugriff;
using ElvoNex.Implementationen.Exporte.Interfaces;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte.Mapper
{
  public class FibuTagesberichtMapper : DatenMapper<Tagesbericht>, IFibuTagesberichtMapper
  {
    private string _SqlSelectTagesbericht;

    protected override void _DefiniereGenerierteSqlStatements()
    {
      // kast is LEFT JOINed, but the WHERE condition on kast_datum_bis drops every report that
      // lacks a kast row with a set end date. TOP 10000 applies after the ORDER BY, so when there
      // are more matches only the first ones by branch number, till and descending kast key come
      // back.
      _SqlSelectTagesbericht =
        @"
SELECT DISTINCT TOP 10000 kasb_mandant, kasb_key_fili, fili_fili, kasb_kasse, kasb_key_kast, kasb_kasse_id, kasb_fuer_tag, kass_bez, 
       kasb_fili_kurz, kasb_von, kasb_bis, kasb_waer, kasb_anlagedatum
  FROM dbo.kasb LEFT OUTER JOIN dbo.kast ON kast_mandant = kasb_mandant 
                                        AND kast_key_fili = kasb_key_fili
                                        AND kast_kasse = kasb_kasse
                                        AND kast_key_kast = kasb_key_kast
				LEFT OUTER JOIN dbo.fili ON fili_mandant = kasb_mandant
				                        AND fili_key_fili = kasb_key_fili
                LEFT OUTER JOIN dbo.kass ON kass_mandant = kasb_mandant
				                        AND kass_key_fili = kasb_key_fili
                                        AND kass_kasse = kasb_kasse
  WHERE kasb_mandant = @Mandant
    AND kast_datum_bis IS NOT NULL
  <<PlatzhalterWhere>>
 ORDER BY fili_fili, kasb_kasse, kasb_key_kast DESC
";
    }

    public IList<Tagesbericht> HoleTagesberichteFuer(ServerParameter serverParameter, IList<Filterkriterium> filter) =>
      _HoleAlleFuerFilter(serverParameter, filter, _SqlSelectTagesbericht);

    /// <summary>
    /// kass_bez from the joined till table is stored in kasb_kass_bez, and fili_fili also comes
    /// from a joined table rather than from kasb. Every row read gets Status Ok.
    /// </summary>
    public override Tagesbericht ErzeugeDatenObjektAus(IDataRecord datensatz) => new Tagesbericht
    {
      kasb_mandant = _ErmittleWert<byte>(datensatz, "kasb_mandant"),
      kasb_key_fili = _ErmittleWert<int>(datensatz, "kasb_key_fili"),
      fili_fili = _ErmittleWert<decimal>(datensatz, "fili_fili"),
      kasb_kasse = _ErmittleWert<byte>(datensatz, "kasb_kasse"),
      kasb_key_kast = _ErmittleWert<int>(datensatz, "kasb_key_kast"),
      kasb_kasse_id = _ErmittleWert<string>(datensatz, "kasb_kasse_id"),
      kasb_fuer_tag = _ErmittleWert<DateTime?>(datensatz, "kasb_fuer_tag"),
      kasb_kass_bez = _ErmittleWert<string>(datensatz, "kass_bez"),
      kasb_fili_kurz = _ErmittleWert<string>(datensatz, "kasb_fili_kurz"),
      kasb_von = _ErmittleWert<DateTime?>(datensatz, "kasb_von"),
      kasb_bis = _ErmittleWert<DateTime?>(datensatz, "kasb_bis"),
      kasb_waer = _ErmittleWert<string>(datensatz, "kasb_waer"),
      kasb_anlagedatum = _ErmittleWert<DateTime>(datensatz, "kasb_anlagedatum"),
      Status = ElementStatus.Ok,
    };
  }
}

/*
 * Converts one DalrivexPanelDaten record into a DalrivexPanelArtikelCsv row through the _Wandle
 * override that the CsvWandlerBasis base class calls. Most columns are copied straight from the
 * record. The operation code, receipt number, manufacturer size, the product group
 * key/group/description trio and the supplier and image ids are worked out by private helpers.
 * Several columns are always written with fixed values: empty strings, zeros and the constant POS
 * version.
 */
using System.Globalization;
using GlobaleDefinitionen;
using ElvoNex.Tools.CsvExport;
using System;

namespace ElvoNex.Implementationen.Exporte.Implementationen.DalrivexPanel
{
    public class DalrivexPanelExportWandler : CsvWandlerBasis<DalrivexPanelDaten, DalrivexPanelArtikelCsv>, IDalrivexPanelArtikelCsvWandler
    {
        /// <summary>
        /// Written unchanged into the PosVersion column of every row built by _Wandle.
        /// </summary>
        private const string _PosVersion = "1.9";

        protected override DalrivexPanelArtikelCsv _Wandle(DalrivexPanelDaten export)
        {
            // Computed before the row is built because the result is used twice: as the Vorgang
            // column and to decide whether PartnerFilialGln is filled, which only happens for
            // codes 3 and 7.
            byte vorgang = _ErmittleVorgang(export);
            return new DalrivexPanelArtikelCsv
            {
                Identnummer = export.Identnummer,
                Artikelnummer = export.Artikelnummer,
                Herstellerartikelnummer = export.Herstellerartikelnummer,
                Artikelname = export.Artikelname,
                Farbe = export.Farbe,
                HerstellerFarbbezeichnung = export.HerstellerFarbbezeichnung,
                Groessengang = export.Groessengang,
                Groesse = export.Groesse,
                Marke = export.Marke,
                Saison = export.Saison,
                Ean = export.Ean,
                Waehrung = export.Waehrung,
                Preis = export.Preis,
                ReduzierterPreis = export.ReduzierterPreis,
                GrundPreis = export.Grundpreis,
                GrundPreisEinheit = string.Empty,
                Vorgangsmenge = export.Vorgangsmenge,
                Steuersatz = export.Steuersatz,
                Groessenindex = 0,
                FilialGln = export.FilialGln,
                DruckGroesse = export.DruckGroesse,
                Filialbezeichnung = export.FilialBezeichnung,
                Herstellername = export.Herstellername,
                NosKennzeichen = export.NosKennzeichen,
                Warengruppenschluessel = _ErmittleWarengruppenSchluessel(export),
                Warengruppe = _ErmittleWarengruppe(export),
                Warengruppenbezeichnung = _ErmittleWarengruppenBezeichnung(export), 
                Barcodeinhalt = export.Barcodeinhalt,
                Qaz = string.Empty,
                EkListenpreis = export.EkBrutto,
                EkNetto = export.EkNetto,
                VkIst = export.VkIst,
                DatumUhrzeit = export.BuchungsDatum,
                HerstellerGln = export.HerstellerGln,
                StoreNumber = String.Empty,
                Vorgang = vorgang,
                Transaktionsnummer = export.BkorNummer,
                Herstellergroesse = _ErmittleHerstellerGroesse(export),
                GleitenderEk = export.GleitenderEk,
                BonNummer = _ErmittleBonnummer(export),
                MitarbeiterNr = string.Empty,
                Rabattwert = 0,
                PartnerFilialGln = (vorgang == 3 || vorgang == 7) ? export.PartnerFilialGln : String.Empty, 
                LieferantenId = _WandleDecimalAlsIntS(export.LieferantenId),
                Grosshandelsartikelnummer = export.Grosshandelsartikelnummer, 
                EcomUrlId = _WandleDecimalAlsIntS(export.AttrBildId), 
                PosVersion = _PosVersion
            };
        }

        private string _ErmittleBonnummer(DalrivexPanelDaten daten)
        {
            if (daten.Kasse <= 0 || daten.BonNummer <= 0)
            {
                return String.Empty;
            }
            return string.Format("{0}.{1}.{2}.{3}", daten.Filiale.ToString(CultureInfo.InvariantCulture), daten.Kasse.ToString(CultureInfo.InvariantCulture),
                               daten.Kassenstart.ToString(CultureInfo.InvariantCulture), daten.BonNummer.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Picks the first non-empty value in the order AeanOriginalgroesse, then
        /// GrpsOriginalgroesse, then the plain Groesse. The last one is returned even if it is null
        /// or empty.
        /// </summary>
        private string _ErmittleHerstellerGroesse(DalrivexPanelDaten dalrivexPanelDaten)
        {
            if (!String.IsNullOrEmpty(dalrivexPanelDaten.AeanOriginalgroesse))
            {
                return dalrivexPanelDaten.AeanOriginalgroesse;
            }
            if (!string.IsNullOrEmpty(dalrivexPanelDaten.GrpsOriginalgroesse))
            {
                return dalrivexPanelDaten.GrpsOriginalgroesse;
            }
            return dalrivexPanelDaten.Groesse;
        }

        /// <summary>
        /// Returns 2 when Fedas data is used and 1 otherwise. It asks the same _WirdFedasBenutzt
        /// check as the group and description helpers, so the key, group and description in a row
        /// always come from the same source.
        /// </summary>
        private int _ErmittleWarengruppenSchluessel(DalrivexPanelDaten dalrivexPanelDaten)
        {
            if (_WirdFedasBenutzt(dalrivexPanelDaten))
            {
                return 2;
            }

            return 1;
        }

        private string _ErmittleWarengruppe(DalrivexPanelDaten dalrivexPanelDaten)
        {
            if (_WirdFedasBenutzt(dalrivexPanelDaten))
            {
                return dalrivexPanelDaten.Fedas;
            }

            return dalrivexPanelDaten.Warengruppe;
        }

        private string _ErmittleWarengruppenBezeichnung(DalrivexPanelDaten dalrivexPanelDaten)
        {
            if (_WirdFedasBenutzt(dalrivexPanelDaten))
            {
                return dalrivexPanelDaten.FedasBezeichnung;
            }
            return dalrivexPanelDaten.WarengruppenBezeichnung;
        }

        /// <summary>
        /// The only switch between Fedas and regular product group data is the record's GebeFedas
        /// flag.
        /// </summary>
        private bool _WirdFedasBenutzt(DalrivexPanelDaten dalrivexPanelDaten)
        {
            return dalrivexPanelDaten.GebeFedas;
        }

        /// <summary>
        /// Maps the booking type BkorBuchart to the operation code written to Vorgang. The Furnitur
        /// check runs first and yields 6 regardless of the booking type. For example, booking type
        /// 16 gives 1, and booking types 160 and 161 give 7.
        /// </summary>
        private byte _ErmittleVorgang(DalrivexPanelDaten artikel)
        {
            if (_ArtikelIstFurnitur(artikel))
            {
                return 6;
            }
            switch (artikel.BkorBuchart)
            {
                case 0:
                    return 0;
                case 9:
                case 16:
                    return 1;
                case 4:
                    return 2;
                case 5:
                case 15:
                case 17:
                    return 3;
                case 6:
                case 7:
                case 8:
                case 10:
                case 13:
                case 21:
                case 23:
                case 91:
                case 92:
                case 93:
                case 94:
                case 95:
                case 96:
                    return 4;
                case 2:
                case 3:
                case 14:
                case 100:
                case 101:
                    return 5;
                case 160:
                case 161:
                    return 7;
                default:
                    // Unmapped booking types are logged as a warning and then return 0. In the
                    // output, such a row has the same code as booking type 0.
                    LogSchreiber.SchreibeLogEintrag(LogLevel.Warning, "Die Buchungsart " + artikel.BkorBuchart.ToString(CultureInfo.InvariantCulture) + " wurde im DalrivexPanelArtikelWandler nicht deklariert.", "", "DalrivexPanel", null);
                    return 0;
            }
        }

        /// <summary>
        /// A record counts as Furnitur only when its Identnummer is null or empty and its PosRef
        /// compares equal to 255 through Equals. Any record with an Identnummer is never Furnitur.
        /// </summary>
        private bool _ArtikelIstFurnitur(DalrivexPanelDaten artikel)
        {
            if (String.IsNullOrEmpty(artikel.Identnummer))
            {
                return artikel.PosRef.Equals(255);
            }
            return false;
        }

        /// <summary>
        /// Null, zero and negative values give an empty string. Other values are printed with at
        /// most two decimals and no trailing zeros, so 12.00 becomes "12", 12.5 becomes "12.5" and
        /// 3.456 is rounded to "3.46".
        /// </summary>
        private string _WandleDecimalAlsIntS(decimal? decimalWert)
        {
            if (!decimalWert.HasValue || (decimalWert.Value <= 0 && decimalWert.HasValue))
            {
                return String.Empty;
            }
            return string.Format("{0:0.##}", decimalWert);
        }
    }
}

/*
 * Describes one line of a semicolon-separated text file for the FileHelpers library, where every
 * public field is one column: mostly quoted strings, plus unquoted decimals and integers, a 1/0
 * flag and a date-time. The class has no logic of its own. FileHelpers engines map each line to an
 * instance and an instance back to a line.
 */
using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// FileHelpers takes the columns in field declaration order, so moving, adding or removing a
    /// field shifts every later column of the file layout.
    /// </summary>
    [FileHelpers.DelimitedRecord(";")]
    public class DalrivexPanelArtikelCsv
    {
        /// <summary>
        /// A quoted field is wrapped in quote characters, so its value may contain the semicolon
        /// delimiter without being split into two columns.
        /// </summary>
        [FileHelpers.FieldQuoted()]
        public string Identnummer;

        [FileHelpers.FieldQuoted()]
        public string Artikelnummer;

        [FileHelpers.FieldQuoted()]
        public string Herstellerartikelnummer;

        [FileHelpers.FieldQuoted()]
        public string Artikelname;

        [FileHelpers.FieldQuoted()]
        public string Farbe;

        [FileHelpers.FieldQuoted()]
        public string HerstellerFarbbezeichnung;

        [FileHelpers.FieldQuoted()]
        public string Groessengang;

        [FileHelpers.FieldQuoted()]
        public string Groesse;

        [FileHelpers.FieldQuoted()]
        public string Marke;

        [FileHelpers.FieldQuoted()]
        public string Saison;

        [FileHelpers.FieldQuoted()]
        public string Ean;

        [FileHelpers.FieldQuoted()]
        public string Waehrung;

        /// <summary>
        /// Price columns carry no FieldQuoted attribute and go through the library's default
        /// decimal conversion.
        /// </summary>
        public decimal Preis;

        public decimal ReduzierterPreis;

        public decimal GrundPreis;

        [FileHelpers.FieldQuoted()]
        public string GrundPreisEinheit;

        public decimal Vorgangsmenge;

        public decimal Steuersatz;

        /// <summary>
        /// This is a byte column, so a file value outside 0 to 255 cannot be stored here.
        /// </summary>
        public byte Groessenindex; //Groessengangindex

        [FileHelpers.FieldQuoted()]
        public string FilialGln; //Mandantenfiliale

        [FileHelpers.FieldQuoted()]
        public string HerstellerGln;

        [FileHelpers.FieldQuoted()]
        public string StoreNumber;

        [FileHelpers.FieldQuoted()]
        public string DruckGroesse;

        [FileHelpers.FieldQuoted()]
        public string Filialbezeichnung;

        [FileHelpers.FieldQuoted()]
        public string Herstellername;

        /// <summary>
        /// True is written as 1 and false as 0; on reading, 1 maps to true and 0 to false.
        /// </summary>
        [FileHelpers.FieldConverter(FileHelpers.ConverterKind.Boolean, "1", "0")]
        public bool NosKennzeichen;

        public int Warengruppenschluessel;

        [FileHelpers.FieldQuoted()]
        public string Warengruppe;

        [FileHelpers.FieldQuoted()]
        public string Warengruppenbezeichnung;

        [FileHelpers.FieldQuoted()]
        public string Barcodeinhalt;

        [FileHelpers.FieldQuoted()]
        public string Qaz;

        public decimal EkListenpreis;

        public decimal EkNetto;

        public decimal VkIst;

        /// <summary>
        /// The format is day, month and four-digit year separated by dots, then a 24-hour time with
        /// seconds; text in any other layout cannot be converted.
        /// </summary>
        [FileHelpers.FieldConverter(FileHelpers.ConverterKind.Date, "dd.MM.yyyy HH:mm:ss")]
        public DateTime DatumUhrzeit;

        public byte Vorgang;

        public Int32 Transaktionsnummer;

        [FileHelpers.FieldQuoted()]
        public string Herstellergroesse;

        public decimal GleitenderEk;

        [FileHelpers.FieldQuoted()]
        public string BonNummer;

        [FileHelpers.FieldQuoted()]
        public string MitarbeiterNr;

        public decimal Rabattwert;

        [FileHelpers.FieldQuoted()]
        public string LieferantenId;

        [FileHelpers.FieldQuoted()]
        public string EcomUrlId;

        [FileHelpers.FieldQuoted()]
        public string PosVersion;

        [FileHelpers.FieldQuoted()]
        public string PartnerFilialGln;

        [FileHelpers.FieldQuoted()]
        public string Grosshandelsartikelnummer;
    }
}

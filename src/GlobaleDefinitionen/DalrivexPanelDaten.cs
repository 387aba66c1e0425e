/*
 * Holds one article movement row as a data-contract object derived from AbbildungBasis, usable as
 * report parameter data. Many of its properties share names with the fields of the semicolon CSV
 * record class, but some differ in type: BonNummer is an int and LieferantenId a decimal, where
 * the CSV record has strings. It also adds values the CSV record lacks, such as Mandant, Filiale,
 * Kasse, Kassenstart and the Fedas fields. The three identity members inherited from the base
 * return fixed values, so they give no distinction between instances.
 */
using System;
using System.Runtime.CompilerServices;

namespace GlobaleDefinitionen
{
    [System.Runtime.Serialization.DataContract]
    public class DalrivexPanelDaten : AbbildungBasis, IReportparameterdaten
    {
        /// <summary>
        /// Returns null rather than an empty value, unlike Schluessel and Bezeichnung, so callers
        /// that read Kennzeichen must handle null.
        /// </summary>
        public override IComparable Kennzeichen
        {
            get { return null; }
        }

        public override object Schluessel
        {
            get { return string.Empty; }
        }

        public override string Bezeichnung
        {
            get { return string.Empty; }
        }

        public byte Mandant { get; set; }

        public string Identnummer { get; set; }

        public string Artikelnummer { get; set; }

        public string Herstellerartikelnummer { get; set; }

        public string Artikelname { get; set; }

        public string Farbe { get; set; }

        public string HerstellerFarbbezeichnung { get; set; }

        public string Groessengang { get; set; }

        public string Groesse { get; set; }

        public string Marke { get; set; }

        public string Saison { get; set; }

        public string Ean { get; set; }

        public string Waehrung { get; set; }

        public decimal Preis { get; set; }

        public decimal ReduzierterPreis { get; set; }

        public decimal Grundpreis { get; set; }

        public decimal Vorgangsmenge { get; set; }

        public decimal Steuersatz { get; set; }

        public byte PosRef { get; set; }

        public string FilialGln { get; set; }

        public string HerstellerGln { get; set; }

        public string DruckGroesse { get; set; }

        public string FilialBezeichnung { get; set; }

        public string Herstellername { get; set; }

        public bool NosKennzeichen { get; set; }

        public string Warengruppe { get; set; }

        public string WarengruppenBezeichnung { get; set; }

        public string Fedas { get; set; }

        public bool GebeFedas { get; set; }

        public string FedasBezeichnung { get; set; }

        public string Barcodeinhalt { get; set; }

        public decimal EkBrutto { get; set; }

        public decimal EkNetto { get; set; }

        public decimal VkIst { get; set; }

        public DateTime BuchungsDatum { get; set; }

        public byte BkorBuchart { get; set; }

        public int BkorNummer { get; set; }

        public string AeanOriginalgroesse { get; set; }

        public string GrpsOriginalgroesse { get; set; }

        public decimal GleitenderEk { get; set; }

        public int Filiale { get; set; }

        public byte Kasse { get; set; }

        public int Kassenstart { get; set; }

        public int BonNummer { get; set; }

        /// <summary>
        /// This is a decimal here, while the CSV record holds LieferantenId as a string, so copying
        /// between the two needs a conversion.
        /// </summary>
        public decimal LieferantenId { get; set; }

        /// <summary>
        /// Nullable, so null means no value was set, unlike the other numeric properties, which
        /// default to zero.
        /// </summary>
        public decimal? AttrBildId { get; set; }

        public string PartnerFilialGln { get; set; }

        public string Grosshandelsartikelnummer { get; set; }

        /// <summary>
        /// Builds a one-line log text from six properties, and String.Format renders null strings
        /// as empty. For example, BkorNummer 7 with Identnummer null gives text starting
        /// "BkorNummer 7, IdentNr , ArtikelNr = ".
        /// </summary>
        public override string ToString()
        {
            return String.Format("BkorNummer {0}, IdentNr {1}, ArtikelNr = {2}, Herstellername {3}, Groesse = {4}, Barcode {5}", BkorNummer, Identnummer, Artikelnummer, Herstellername, Groesse, Barcodeinhalt);
        }
    }
}

/*
 * Carries one register's export job through the pipeline: its key (client, branch key, register),
 * the days with sales to export, the last sequence number, and the accounting data and target path
 * filled in later. The mapper sets the key and days, the determiner adds the sequence number, and
 * the Erweiterer adds Fibu client, account, cost centre, currency and file name. Equality and
 * hashing use the eleven properties declared here. The identity members inherited from
 * AbbildungBasis all throw, so code that reaches them through the base type fails.
 */
using System;
using System.Collections.Generic;

using GlobaleDefinitionen;
using GlobaleDefinitionen.Extensions;

namespace ElvoNex.Implementationen.Exporte
{
    public class SimbaExportKasse : AbbildungBasis, IEquatable<SimbaExportKasse>
    {
        public int FibuMandantenId { get; set; }

        public byte Mandant { get; set; }

        public int KeyFili { get; set; }

        public byte Kasse { get; set; }

        /// <summary>
        /// One entry per day with sales, added in ascending order by the mapper; several days make
        /// one file.
        /// </summary>
        public IList<DateTime> Tage { get; set; }

        public DateTime? LetzteAusfuehrung { get; set; }

        /// <summary>
        /// 0 when the register has no previous export; the file name uses this value plus one.
        /// </summary>
        public int LetzteLfdNr { get; set; }

        /// <summary>
        /// Full path including the transfer folder; it stays unset when no branch account data was
        /// found, and the exporter then skips the register.
        /// </summary>
        public string Dateiname { get; set; }

        public int Konto { get; set; }

        public int Kostenstelle { get; set; }

        public string Hauswaehrung { get; set; }

        /// <summary>
        /// Tage is left out, so two registers differing only in their days print the same.
        /// </summary>
        public override string ToString()
        {
            return $"Mandant {Mandant}, KeyFili {KeyFili}, Kasse {Kasse}, LetzteAusfuehrung {LetzteAusfuehrung}, LetzteLfdNr {LetzteLfdNr}, Dateiname {Dateiname}, FibuMandantenId {FibuMandantenId}, Konto {Konto}, Kostenstelle {Kostenstelle}, Hauswaehrung {Hauswaehrung}";
        }

        /// <summary>
        /// These four overrides throw NotImplementedException on every call.
        /// </summary>
        protected override Dictionary<string, object> _ErmittleID()
        {
            throw new NotImplementedException();
        }

        public override IComparable Kennzeichen
        {
            get { throw new NotImplementedException(); }
        }

        public override object Schluessel
        {
            get { throw new NotImplementedException(); }
        }

        public override string Bezeichnung
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// String properties compare ordinally, and two null LetzteAusfuehrung values count as
        /// equal.
        /// </summary>
        public bool Equals(SimbaExportKasse other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            return FibuMandantenId == other.FibuMandantenId && Mandant == other.Mandant && KeyFili == other.KeyFili &&
                   Kasse == other.Kasse && Tage.IstGleich(other.Tage) &&
                   LetzteAusfuehrung.Equals(other.LetzteAusfuehrung) && LetzteLfdNr == other.LetzteLfdNr &&
                   string.Equals(Dateiname, other.Dateiname) && Konto == other.Konto &&
                   Kostenstelle == other.Kostenstelle && string.Equals(Hauswaehrung, other.Hauswaehrung);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // The exact type check means an instance of a derived type never equals a plain
            // SimbaExportKasse with the same values.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((SimbaExportKasse)obj);
        }

        public override int GetHashCode()
        {
            // unchecked lets the 397 multiplications wrap instead of throwing on overflow.
            unchecked
            {
                // All properties are settable, so changing one after the object is put into a hash
                // set or used as a dictionary key makes it unfindable there.
                int hashCode = FibuMandantenId;
                hashCode = (hashCode * 397) ^ Mandant.GetHashCode();
                hashCode = (hashCode * 397) ^ KeyFili;
                hashCode = (hashCode * 397) ^ Kasse.GetHashCode();
                // Equals compares the days in order, so equal lists have the same count.
                hashCode = (hashCode * 397) ^ (Tage != null ? Tage.Count : 0);
                hashCode = (hashCode * 397) ^ LetzteAusfuehrung.GetHashCode();
                hashCode = (hashCode * 397) ^ LetzteLfdNr;
                hashCode = (hashCode * 397) ^ (Dateiname != null ? Dateiname.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ Konto;
                hashCode = (hashCode * 397) ^ Kostenstelle;
                hashCode = (hashCode * 397) ^ (Hauswaehrung != null ? Hauswaehrung.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}

/*
 * Carries what one report file needs: tenant, currency, supplier, the export definition and its
 * log, the export rows, and the file and message numbers. It also derives the booking range from
 * the rows. When the rows are null or empty, the highest booking number falls back to the export
 * log, and both date bounds fall back to one fixed minimum date. Value equality covers every
 * property, with the rows compared as sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Exporte
{
	public class ReportParameter<T> : IEquatable<ReportParameter<T>>
		where T : IReportparameterdaten
	{
		public string Mandant { get; set; }
		public string Hauswaehrung { get; set; }
		public string Lieferant { get; set; }
		public Exli Export { get; set; }
		public Exlo ExportLog { get; set; }
		public IList<T> Exportdaten { get; set; }
		public int DateiNr { get; set; }
		public int NachrichtenNr { get; set; }
		public string EmpfaengerGln { get; set; }

		/// <summary>
		/// Returned by both date methods when there are no rows, so the minimum and maximum dates
		/// are then equal.
		/// </summary>
		private readonly DateTime _SqlMinDateTime = new DateTime(1900, 1, 2);

		public override string ToString()
		{
			return string.Format("Mandant = {0}, Hauswaehrung = {1}, Lieferant = {2}, DateiNr = {3}, NachrichtenNr = {4}",
				Mandant, Hauswaehrung, Lieferant, DateiNr, NachrichtenNr);
		}

		public int ErmittleMaxBkorNummer()
		{
			if (!ExportdatenSindLeer())
			{
				// Rows with booking numbers 12, 40 and 7 give 40.
				return Exportdaten.Max(x => x.BkorNummer);
			}
			// With no rows, the log's upper booking number is returned unchanged. A null ExportLog
			// would throw here.
			return ExportLog.exlo_bkor_nummer_bis;
		}

		public DateTime ErmittleMaxBuchungsDatum()
		{
			if (!ExportdatenSindLeer())
			{
				return Exportdaten.Max(x => x.BuchungsDatum);
			}
			return _SqlMinDateTime;
		}

		public DateTime ErmittleMinBuchungsDatum()
		{
			if (!ExportdatenSindLeer())
			{
				return Exportdaten.Min(x => x.BuchungsDatum);
			}
			return _SqlMinDateTime;
		}

		public bool ExportdatenSindLeer()
		{
			// Null counts as empty, so the Ermittle methods never call Max or Min on an empty
			// sequence, which would throw.
			return Exportdaten == null || !Exportdaten.Any();
		}

		#region Equals and GetHashCode implementation
		/// <summary>
		/// Two ReportParameter objects are equal when DateiNr, NachrichtenNr, the export
		/// definition, the log and the strings all match. The strings are compared ordinally and
		/// case-sensitively.
		/// </summary>
		public bool Equals(ReportParameter<T> other)
		{
			if (ReferenceEquals(null, other))
			{
				return false;
			}
			if (ReferenceEquals(this, other))
			{
				return true;
			}
			// Export data counts as equal when each list holds the other's elements in any order,
			// so duplicates are ignored; two missing lists are equal too.
			return DateiNr == other.DateiNr &&
			       Equals(Export, other.Export) &&
			       (ReferenceEquals(Exportdaten, other.Exportdaten) ||
			        Exportdaten != null && other.Exportdaten != null &&
			        Exportdaten.All(other.Exportdaten.Contains) &&
			        other.Exportdaten.All(Exportdaten.Contains)) &&
			       Equals(ExportLog, other.ExportLog) &&
			       string.Equals(Hauswaehrung, other.Hauswaehrung) &&
			       string.Equals(Lieferant, other.Lieferant) &&
			       string.Equals(Mandant, other.Mandant) &&
			       NachrichtenNr == other.NachrichtenNr &&
			       string.Equals(EmpfaengerGln, other.EmpfaengerGln);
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
			// Requires the exact same runtime type, so a subclass instance never equals a base
			// instance.
			if (obj.GetType() != GetType())
			{
				return false;
			}
			return Equals((ReportParameter<T>)obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// Each step multiplies the running hash by 397 and XORs in the next field, with
				// null fields adding 0. The unchecked block lets the product wrap on overflow
				// instead of throwing.
				var hashCode = DateiNr;
				hashCode = (hashCode * 397) ^ (Export != null ? Export.GetHashCode() : 0);
				// Hashes the distinct elements in any order, as Equals compares them.
				hashCode = (hashCode * 397) ^ (Exportdaten != null ? Exportdaten.Distinct().Aggregate(0, (h, x) => h ^ x.GetHashCode()) : 0);
				hashCode = (hashCode * 397) ^ (ExportLog != null ? ExportLog.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (Hauswaehrung != null ? Hauswaehrung.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (Lieferant != null ? Lieferant.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (Mandant != null ? Mandant.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ NachrichtenNr;
				hashCode = (hashCode * 397) ^ (EmpfaengerGln != null ? EmpfaengerGln.GetHashCode() : 0);
				return hashCode;
			}
		}

		public static bool operator ==(ReportParameter<T> left, ReportParameter<T> right)
		{
			// object.Equals returns true for two nulls and false when only one side is null.
			// Otherwise it calls the overridden Equals, so the operators never throw on null.
			return Equals(left, right);
		}

		public static bool operator !=(ReportParameter<T> left, ReportParameter<T> right)
		{
			return !Equals(left, right);
		}
		#endregion
	}
}

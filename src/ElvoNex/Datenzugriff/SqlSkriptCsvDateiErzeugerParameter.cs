/*
 * Holds the inputs for one SQL-script-to-CSV run (statement text, result file path, script name,
 * header flag) and gives the type value equality over all four properties. The typed Equals
 * compares the three strings ordinally and the flag; Equals(object) first rejects any object whose
 * runtime type differs, subclasses included, then defers to it. The == and != operators go through
 * object.Equals, so two nulls compare equal. GetHashCode mixes the same four values, so equal
 * instances hash alike; because the properties are settable, changing one after using an instance
 * as a dictionary key makes it unfindable.
 */
using System;

namespace ElvoNex.Datenzugriff
{
    public class SqlSkriptCsvDateiErzeugerParameter : IEquatable<SqlSkriptCsvDateiErzeugerParameter>
    {
        public string SqlStatement { get; set; }
        public string ErgebnisDatei { get; set; }
        public string Scriptname { get; set; }
        public bool ErgebnisMitKopf { get; set; }

        public bool Equals(SqlSkriptCsvDateiErzeugerParameter other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return string.Equals(SqlStatement, other.SqlStatement) && string.Equals(ErgebnisDatei, other.ErgebnisDatei) && string.Equals(Scriptname, other.Scriptname) && ErgebnisMitKopf.Equals(other.ErgebnisMitKopf);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Exact type match, so a derived instance never equals a base instance even with
            // identical property values.
            if (obj.GetType() != GetType()) return false;
            return Equals((SqlSkriptCsvDateiErzeugerParameter) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = (SqlStatement != null ? SqlStatement.GetHashCode() : 0);
                // Each step multiplies the running hash by 397 and XORs in the next value, with
                // null strings counting as 0. Example: all strings null and ErgebnisMitKopf true
                // gives 0, 0, 0, then 0*397 ^ 1 = 1.
                hashCode = (hashCode*397) ^ (ErgebnisDatei != null ? ErgebnisDatei.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (Scriptname != null ? Scriptname.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ ErgebnisMitKopf.GetHashCode();
                return hashCode;
            }
        }

        public static bool operator ==(SqlSkriptCsvDateiErzeugerParameter left, SqlSkriptCsvDateiErzeugerParameter right)
        {
            // Resolves to the static object.Equals, which handles null and same-reference cases
            // before calling the override above.
            return Equals(left, right);
        }

        public static bool operator !=(SqlSkriptCsvDateiErzeugerParameter left, SqlSkriptCsvDateiErzeugerParameter right)
        {
            return !Equals(left, right);
        }
    }
}

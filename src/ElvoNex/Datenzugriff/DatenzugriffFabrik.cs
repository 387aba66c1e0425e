/*
 * Hands out a new IDbZugriff from the replaceable delegate _DbZugriff on each call; any other
 * requested type throws NotSupportedException.
 */
using System;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Hands out the database access.
    /// </summary>
    public static class DatenzugriffFabrik
    {
        internal static Func<IDbZugriff> _DbZugriff = () => new DbZugriffSql();

        public static T Erzeuge<T>()
        {
            if (typeof(T) == typeof(IDbZugriff))
            {
                return (T)_DbZugriff();
            }
            throw new NotSupportedException(typeof(T).ToString());
        }
    }
}

/*
 * A type switch: IDateiSchreiber yields a new DateiSchreiber, IDateiZipper a new DateiZipper, and
 * any other type null.
 */
using ElvoNex.Implementationen.Exporte;
using GlobaleDefinitionen;
using Implementationen;

namespace ElvoNex.Tools
{
    /// <summary>
    /// Hands out the file writer and the zipper.
    /// </summary>
    public class BasisFabrik : IFabrik
    {
        public T Erzeuge<T>() where T : class
        {
            if (typeof(T) == typeof(IDateiSchreiber))
                return new DateiSchreiber() as T;
            if (typeof(T) == typeof(IDateiZipper))
                return new DateiZipper() as T;
            // T is constrained to a class, so this is null.
            return default(T);
        }

        public T Erzeuge<T>(object parameter) where T : class
        {
            // The parameter is ignored; the result depends on T alone.
            return Erzeuge<T>();
        }
    }
}

namespace GlobaleDefinitionen
{
    /// <summary>
    /// Base of the row checks: a subclass runs its rules for one column or, with an empty name,
    /// for all.
    /// </summary>
    public abstract class PruefungBasis<T> : IPruefung
    {
        public abstract FehlerObjekt FuehrePruefungenDurch(T element, string propertyName);

        public FehlerObjekt Pruefe(T element)
        {
            return FuehrePruefungenDurch(element, string.Empty);
        }

        public FehlerObjekt Pruefe(object element, string propertyName)
        {
            return FuehrePruefungenDurch((T)element, propertyName);
        }
    }
}

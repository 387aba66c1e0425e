namespace GlobaleDefinitionen
{
    public class FikoPruefung : PruefungBasis<Fiko>
    {
        /// <summary>
        /// Always returns an empty error object, so every Fiko passes.
        /// </summary>
        public override FehlerObjekt FuehrePruefungenDurch(Fiko element, string propertyName)
        {
            var x = new FehlerObjekt();

            return x;
        }
    }
}

/*
 * Checks for Taum elements return a new FehlerObjekt for any element and property.
 */
namespace GlobaleDefinitionen
{
    public class TaumPruefung : PruefungBasis<Taum>
    {
        public override FehlerObjekt FuehrePruefungenDurch(Taum element, string propertyName)
        {
            return new FehlerObjekt();
        }
    }
}

/*
 * Checks for Exli elements return a new FehlerObjekt for any element and property.
 */
namespace GlobaleDefinitionen
{
    public class ExliPruefung : PruefungBasis<Exli>
    {
        public override FehlerObjekt FuehrePruefungenDurch(Exli element, string propertyName)
        {
            return new FehlerObjekt();
        }
    }
}

/*
 * Checks for Eccl elements return a new FehlerObjekt for any element and property.
 */
namespace GlobaleDefinitionen
{
    public class EcclPruefung : PruefungBasis<Eccl>
    {
        public override FehlerObjekt FuehrePruefungenDurch(Eccl element, string propertyName)
        {
            return new FehlerObjekt();
        }
    }
}

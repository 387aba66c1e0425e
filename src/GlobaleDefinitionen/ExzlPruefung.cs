/*
 * Checks for Exzl elements return a new FehlerObjekt for any element and property.
 */
namespace GlobaleDefinitionen
{
    public class ExzlPruefung : PruefungBasis<Exzl>
    {
        public override FehlerObjekt FuehrePruefungenDurch(Exzl element, string propertyName)
        {
            return new FehlerObjekt();
        }
    }
}

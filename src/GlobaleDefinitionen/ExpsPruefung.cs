/*
 * Checks for Exps elements return a new FehlerObjekt for any element and property.
 */
namespace GlobaleDefinitionen
{
    public class ExpsPruefung : PruefungBasis<Exps>
    {
        public override FehlerObjekt FuehrePruefungenDurch(Exps element, string propertyName)
        {
            return new FehlerObjekt();
        }
    }
}

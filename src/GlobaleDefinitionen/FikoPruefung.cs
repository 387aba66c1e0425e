/*
 * Checks for Fiko elements return a new FehlerObjekt for any element and property.
 */
namespace GlobaleDefinitionen
{
    public class FikoPruefung : PruefungBasis<Fiko>
    {
        public override FehlerObjekt FuehrePruefungenDurch(Fiko element, string propertyName)
        {
            return new FehlerObjekt();
        }
    }
}

/*
 * Checks for Fifk elements return a new FehlerObjekt for any element and property.
 */
namespace GlobaleDefinitionen
{
    public class FifkPruefung : PruefungBasis<Fifk>
    {
        public override FehlerObjekt FuehrePruefungenDurch(Fifk element, string propertyName)
        {
            return new FehlerObjekt();
        }
    }
}

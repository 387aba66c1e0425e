/*
 * Checks for Fkfi elements return a new FehlerObjekt for any element and property.
 */
namespace GlobaleDefinitionen
{
    public class FkfiPruefung : PruefungBasis<Fkfi>
    {
        public override FehlerObjekt FuehrePruefungenDurch(Fkfi element, string propertyName)
        {
            return new FehlerObjekt();
        }
    }
}

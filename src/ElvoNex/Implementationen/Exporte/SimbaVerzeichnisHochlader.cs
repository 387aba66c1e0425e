using Implementationen.EDI;

namespace ElvoNex.Implementationen.Exporte
{
    /// <summary>
    /// Uploads the till accounting files under the interface format "SIMBAEXP".
    /// </summary>
    public class SimbaVerzeichnisHochlader : VerzeichnisHochladerBasis, ISimbaVerzeichnisHochlader
    {
        protected override void _SetzeEdemFormat()
        {
            _EdemFormat = "SIMBAEXP";
        }
    }
}

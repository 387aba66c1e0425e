/*
 * Declares a stateful REST caller. It takes a URL, a client, headers and a JSON body, and runs
 * GET, POST or DELETE, each of which returns a FehlerObjekt.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Tools
{
    public interface IRestWrapper
    {
        void SetzeUrl(string url);
        void InitialisiereRestClientOhneAuthenticator();
        void InitialisiereRestRequest();
        void SetzeHeader(string name, string wert);
        void SetzeJsonBody(string json);
        FehlerObjekt FuehreGetAus(string teilUrl);
        FehlerObjekt FuehrePostAus(string teilUrl);
        FehlerObjekt FuehreDeleteAus(string teilUrl);
    }
}

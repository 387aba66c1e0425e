/*
 * Wraps RestSharp and keeps state between calls: a base URL, one client, a header dictionary and
 * an optional JSON body. Calls must come in order. SetzeUrl comes before
 * InitialisiereRestClientOhneAuthenticator, which builds the client from the URL as it is at that
 * moment. InitialisiereRestRequest comes before any header or execute call, because it creates the
 * header dictionary. Each execute builds a fresh RestRequest from the stored headers and body, so
 * one set of headers can serve several calls.
 */
using System.Collections.Generic;
using GlobaleDefinitionen;
using RestSharp;

namespace ElvoNex.Tools
{
    /// <summary>
    /// Calls a web service with RestSharp; an unsuccessful answer becomes an error entry.
    /// </summary>
    public class RestWrapper : IRestWrapper
    {
        private string _Url;
        private RestClient _Client;
        private Dictionary<string, string> _Header;
        private string _JsonBody;

        public void SetzeUrl(string url)
        {
            _Url = url;
        }

        public void InitialisiereRestClientOhneAuthenticator()
        {
            // _Url is read here only, so a later SetzeUrl does not change a client that already
            // exists.
            _Client = new RestClient(new RestClientOptions(_Url));
        }

        public void InitialisiereRestRequest()
        {
            // Clears earlier headers and body. Until this runs, _Header is null, so SetzeHeader
            // and the loop in _FuehreAus would throw a NullReferenceException.
            _Header = new Dictionary<string, string>();
            _JsonBody = null;
        }

        public void SetzeHeader(string name, string wert)
        {
            // Uses indexer assignment, so setting the same header name twice keeps the last value
            // instead of throwing.
            _Header[name] = wert;
        }

        public void SetzeJsonBody(string json)
        {
            _JsonBody = json;
        }

        public FehlerObjekt FuehreGetAus(string teilUrl)
        {
            return _FuehreAus(teilUrl, Method.Get);
        }

        public FehlerObjekt FuehrePostAus(string teilUrl)
        {
            return _FuehreAus(teilUrl, Method.Post);
        }

        public FehlerObjekt FuehreDeleteAus(string teilUrl)
        {
            return _FuehreAus(teilUrl, Method.Delete);
        }

        private FehlerObjekt _FuehreAus(string teilUrl, Method methode)
        {
            var request = new RestRequest(teilUrl, methode);
            foreach (var header in _Header)
            {
                // A stored Content-Type header is never sent as a header.
                if (header.Key != "Content-Type")
                    request.AddHeader(header.Key, header.Value);
            }
            // The stored body goes out with POST only; GET and DELETE ignore it.
            if (methode == Method.Post && _JsonBody != null)
                request.AddStringBody(_JsonBody, ContentType.Json);
            var antwort = _Client.Execute(request);
            // Success gives an empty FehlerObjekt. Otherwise the message holds the method, the
            // path, the numeric status code, and the error message, or the response content when
            // there is none.
            return antwort.IsSuccessful
                ? new FehlerObjekt()
                : new FehlerObjekt($"{methode} {teilUrl}: {(int)antwort.StatusCode} {antwort.ErrorMessage ?? antwort.Content}");
        }
    }
}

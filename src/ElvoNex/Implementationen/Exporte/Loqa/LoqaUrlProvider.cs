/*
 * Builds the relative REST paths for the Loqa service from constant templates with string.Format
 * placeholders. Most read and send templates take the retailer id as {0} and get the token suffix
 * appended, so their arguments map to retailer id, then token. The two delete templates are
 * returned unformatted because the caller fills retailer id, item id and token itself. The stock
 * paths put a yyyyMMdd date first, either passed in or taken from DatumsBereitsteller.Jetzt at
 * call time.
 */
using System;
using Implementationen;

namespace ElvoNex.Implementationen.Exporte.Loqa
{
    public class LoqaUrlProvider : ILoqaUrlProvider
    {
        /// <summary>
        /// Appended to templates with one placeholder; it uses {1} because {0} is already taken by
        /// the retailer id.
        /// </summary>
        private const string
            _TeilUrlToken = "?token={1}";

        /// <summary>
        /// Formatted as is, without _TeilUrlToken, because it carries its own token slot {2} after
        /// the id list {1}.
        /// </summary>
        private const string
            _TeilUrlArtikeldatenLesen = "/articleDataUniversal/listByIds/{0}?custArtIds={1}&token={2}";

        private const string _TeilUrlArtikeldatenSenden = "/articleData/{0}";
        /// <summary>
        /// Kept with placeholders: {0} retailer id, {1} the item's id, {2} token, filled separately
        /// for each deletion by the caller.
        /// </summary>
        private const string _TeilUrlArtikeldatenLoeschen = "/articleData/{0}/{1}?token={2}";
        /// <summary>
        /// Combined with the token suffix in ErmittleTeilUrlAlleArtikeldatenLoeschen, giving
        /// /articleData/{0}/full?token={1}.
        /// </summary>
        private const string _TeilUrlArtikeldatenLoeschenAlle = "/articleData/{0}/full";

        private const string _TeilUrlFilialdatenLesen = "/storeData/{0}";
        private const string _TeilUrlFilialdatenSenden = "/storeData/{0}";
        private const string _TeilUrlFilialdatenLoeschen = "/storeData/{0}/{1}?token={2}";

        private const string _TeilUrlLieferantendatenLesen = "/supplierData/{0}";
        private const string _TeilUrlLieferantendatenSenden = "/supplierData/{0}";

        private const string _TeilUrlVerkaeuferdatenLesen = "/assistantData/{0}";
        private const string _TeilUrlVerkaeuferdatenSenden = "/assistantData/{0}";

        private const string _TeilUrlWarengruppenLesen = "/productGroups/{0}";
        private const string _TeilUrlWarengruppenSenden = "/productGroups/{0}";

        private const string _TeilUrlPreiseLesen = "/priceData/{0}";
        private const string _TeilUrlPreiseSenden = "/priceData/{0}";

        /// <summary>
        /// Read and send share one layout: {0} is the date, {1} the retailer id and {2} the token.
        /// </summary>
        private const string _TeilUrlBestandsdatenLesen = "/retailerStock/{0}/{1}?token={2}";
        private const string _TeilUrlBestandsdatenSenden = "/retailerStock/{0}/{1}?token={2}";

        public string ErmittleTeilUrlArtikeldatenLesen(string retailerId, string custArtIds, string token)
        {
            return string.Format(_TeilUrlArtikeldatenLesen, retailerId, custArtIds, token);
        }

        public string ErmittleTeilUrlArtikeldatenSenden(string retailerId, string token)
        {
            // Interpolation joins both templates before formatting, giving
            // /articleData/{0}?token={1}; with R1 and T the result is /articleData/R1?token=T.
            return string.Format($"{_TeilUrlArtikeldatenSenden}{_TeilUrlToken}", retailerId, token);
        }

        public string ErmittleTeilUrlArtikeldatenLoeschen()
        {
            return _TeilUrlArtikeldatenLoeschen;
        }

        public string ErmittleTeilUrlAlleArtikeldatenLoeschen(string retailerId, string token)
        {
            return string.Format($"{_TeilUrlArtikeldatenLoeschenAlle}{_TeilUrlToken}", retailerId, token);
        }

        public string ErmittleTeilUrlFilialdatenLesen(string retailerId, string token)
        {
            return string.Format($"{_TeilUrlFilialdatenLesen}{_TeilUrlToken}", retailerId, token);
        }

        public string ErmittleTeilUrlFilialdatenSenden(string retailerId, string token)
        {
            return string.Format($"{_TeilUrlFilialdatenSenden}{_TeilUrlToken}", retailerId, token);
        }

        public string ErmittleTeilUrlFilialdatenLoeschen()
        {
            return _TeilUrlFilialdatenLoeschen;
        }

        public string ErmittleTeilUrlLieferantendatenLesen(string retailerId, string token)
        {
            return string.Format($"{_TeilUrlLieferantendatenLesen}{_TeilUrlToken}", retailerId, token);
        }

        public string ErmittleTeilUrlLieferantendatenSenden(string retailerId, string token)
        {
            return string.Format($"{_TeilUrlLieferantendatenSenden}{_TeilUrlToken}", retailerId, token);
        }

        public string ErmittleTeilUrlVerkaeuferdatenLesen(string retailerId, string token)
        {
            return string.Format($"{_TeilUrlVerkaeuferdatenLesen}{_TeilUrlToken}", retailerId, token);
        }

        public string ErmittleTeilUrlVerkaeuferdatenSenden(string retailerId, string token)
        {
            return string.Format($"{_TeilUrlVerkaeuferdatenSenden}{_TeilUrlToken}", retailerId, token);
        }

        public string ErmittleTeilUrlWarengruppenLesen(string retailerId, string token)
        {
            return string.Format($"{_TeilUrlWarengruppenLesen}{_TeilUrlToken}", retailerId, token);
        }

        public string ErmittleTeilUrlWarengruppenSenden(string retailerId, string token)
        {
            return string.Format($"{_TeilUrlWarengruppenSenden}{_TeilUrlToken}", retailerId, token);
        }

        public string ErmittleTeilUrlPreiseLesen(string retailerId, string token)
        {
            return string.Format($"{_TeilUrlPreiseLesen}{_TeilUrlToken}", retailerId, token);
        }

        public string ErmittleTeilUrlPreiseSenden(string retailerId, string token)
        {
            return string.Format($"{_TeilUrlPreiseSenden}{_TeilUrlToken}", retailerId, token);
        }

        public string ErmittleTeilUrlBestandsdatenLesen(DateTime sendeDatum, string retailerId, string token)
        {
            // yyyyMMdd gives an eight-digit year, month and day string without separators.
            return string.Format(_TeilUrlBestandsdatenLesen, sendeDatum.ToString("yyyyMMdd"), retailerId, token);
        }

        public string ErmittleTeilUrlBestandsdatenSenden(string retailerId, string token)
        {
            // The send path always uses the current date at the moment of the call, not the run's
            // last execution.
            return string.Format(_TeilUrlBestandsdatenSenden, _HoleAktuellesDatumFuerUrl(), retailerId, token);
        }

        private string _HoleAktuellesDatumFuerUrl()
        {
            return DatumsBereitsteller.Jetzt().ToString("yyyyMMdd");
        }
    }
}

/*
 * Declares one string-returning method for each data kind and action: read and send for article,
 * branch, supplier, seller, product-group, price and stock data, plus delete for article and
 * branch data. Most methods take a retailer id and a token. ErmittleTeilUrlArtikeldatenLoeschen
 * and ErmittleTeilUrlFilialdatenLoeschen take no arguments, and the stock read also takes a send
 * date. Implementations decide how each string is built.
 */
using System;

namespace ElvoNex.Implementationen.Exporte.Loqa
{
    public interface ILoqaUrlProvider
    {
        /// <summary>
        /// Unlike the other read methods, this one also takes the article ids to read, passed as
        /// one string.
        /// </summary>
        string ErmittleTeilUrlArtikeldatenLesen(string retailerId, string custArtIds, string token);
        string ErmittleTeilUrlArtikeldatenSenden(string retailerId, string token);
        string ErmittleTeilUrlArtikeldatenLoeschen();
        string ErmittleTeilUrlAlleArtikeldatenLoeschen(string retailerId, string token);

        string ErmittleTeilUrlFilialdatenLesen(string retailerId, string token);
        string ErmittleTeilUrlFilialdatenSenden(string retailerId, string token);
        string ErmittleTeilUrlFilialdatenLoeschen();

        string ErmittleTeilUrlLieferantendatenLesen(string retailerId, string token);
        string ErmittleTeilUrlLieferantendatenSenden(string retailerId, string token);

        string ErmittleTeilUrlVerkaeuferdatenLesen(string retailerId, string token);
        string ErmittleTeilUrlVerkaeuferdatenSenden(string retailerId, string token);

        string ErmittleTeilUrlWarengruppenLesen(string retailerId, string token);
        string ErmittleTeilUrlWarengruppenSenden(string retailerId, string token);

        string ErmittleTeilUrlPreiseLesen(string retailerId, string token);
        string ErmittleTeilUrlPreiseSenden(string retailerId, string token);

        string ErmittleTeilUrlBestandsdatenLesen(DateTime sendeDatum, string retailerId, string token);
        string ErmittleTeilUrlBestandsdatenSenden(string retailerId, string token);
    }
}

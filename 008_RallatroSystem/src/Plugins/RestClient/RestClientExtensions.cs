/*
 * Extends RestClient with PUT overloads, delete-by-id, and per-call timeouts. The untimed PUT
 * overloads pass CancellationToken.None down to the token-taking PUT. The typed PUT reads the
 * response body and deserializes it with Json.NET. The timed overloads work on a copy of the
 * client from CreateCopy, setting that copy's Timeout and disposing it once the request completes.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.SignalR.Client;
using Newtonsoft.Json;

namespace Rallatro.Http
{
    public static class RestClientExtensions
    {
        #region Put requests

        public static Task<HttpResponseMessage> PutAsync(this RestClient client, string apiRoute, object data)
        {
            // Adds CancellationToken.None so callers without a token reach the client's PutAsync.
            return client.PutAsync(apiRoute, data, CancellationToken.None);
        }

        public static async Task<TResult> PutAsync<TResult>(this RestClient client, string apiRoute, object data, CancellationToken cancellationToken)
        {
            // Gets the raw HttpResponseMessage from the token-taking PutAsync before reading its
            // content.
            HttpResponseMessage response = await client.PutAsync(apiRoute, data, cancellationToken).ConfigureAwait(false);
            // The whole body is read as one string; no status code check is made in this method.
            string resultString = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            // Json.NET maps the body onto TResult.
            return JsonConvert.DeserializeObject<TResult>(resultString);
        }

        public static Task<TResult> PutAsync<TResult>(this RestClient client, string apiRoute, object data)
        {
            return client.PutAsync<TResult>(apiRoute, data, CancellationToken.None);
        }


        public static async Task<TResult> PutAsync<TResult>(this RestClient client, string apiRoute, object data, CancellationToken cancellationToken, TimeSpan timeout)
        {
            // Setting Timeout on a copy leaves the original client's timeout unchanged for other
            // callers.
            using (var copy = client.CreateCopy())
            {
                copy.Timeout = timeout;
                // The await sits inside the using block, so the copy is disposed only after the
                // request and deserialization finish.
                return await PutAsync<TResult>(copy, apiRoute, data, cancellationToken).ConfigureAwait(false);
            }
        }



        #endregion

        #region Delete requests

        public static Task DeleteByIdAsync(this RestClient client, string baseApiRoute, int id, bool force = false)
        {
            // force is always written to the query, false by default; for example baseApiRoute
            // Core/Territories and id 5 give a path ending in /5 plus a force parameter.
            var builder = ApiRouteBuilder.CreateDefault(baseApiRoute).AddRoute(id).AddParameter("force", force);
            return client.DeleteAsync(builder.ToString());
        }

        #endregion

        #region HttpTimeout requests

        public static async Task<TResult> GetAsync<TResult>(this RestClient client, string apiRoute, int timeoutSeconds)
        {
            using (var copy = client.CreateCopy())
            {
                // Seconds become a TimeSpan on the copy, so 30 gives a 30-second timeout for this
                // call only.
                copy.Timeout = TimeSpan.FromSeconds(timeoutSeconds);
                var result = await copy.GetAsync<TResult>(apiRoute).ConfigureAwait(false);
                return result;
            }
        }

        public static async Task DeleteAsync(this RestClient client, string apiRoute, TimeSpan timeout)
        {
            using (var copy = client.CreateCopy())
            {
                copy.Timeout = timeout;
                // The copy is disposed after the delete completes, because the await is inside the
                // using block.
                await copy.DeleteAsync(apiRoute).ConfigureAwait(false);
            }
        }
        #endregion
    }
}

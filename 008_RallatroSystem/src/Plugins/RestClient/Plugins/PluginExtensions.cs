/*
 * Sends plugin uploads and reads and writes a plugin's settings string. Settings calls use a path
 * built from the plugin Guid, while upload posts to the plain Plugins route.
 */
using System;
using System.Threading.Tasks;
using Rallatro.Interop;

namespace Rallatro.Http.Plugins
{
    public static class PluginExtensions
    {
        /// <summary>
        /// File name and raw image bytes travel together in one request object; neither is checked
        /// for null here.
        /// </summary>
        public static Task<PluginInfoObject> AddPlugin(this RestClient client, string fileName, byte[] image)
        {
            var builder = ApiRouteBuilder.CreateDefault("Plugins");
            return client.PostAsync<PluginInfoObject>(builder.ToString(),
                new PluginAddRequestParameters
                {
                    FileName = fileName,
                    Image = image
                });
        }

        /// <summary>
        /// Awaited, unlike the other methods, because only the Settings string is returned, not the
        /// whole response object.
        /// </summary>
        public static async Task<string> GetPluginSettings(this RestClient client, Guid id)
        {
            var builder = ApiRouteBuilder.CreateDefault($"Plugins/{id}/Settings");
            // ConfigureAwait(false) lets the continuation run without the caller's synchronization
            // context.
            var result = await client.GetAsync<PluginSettingsParameters>(builder.ToString()).ConfigureAwait(false);
            return result.Settings;
        }
        /// <summary>
        /// The typed PUT result is returned as a plain Task, so callers receive no response content
        /// from this call.
        /// </summary>
        public static Task SetPluginSettings(this RestClient client, Guid id, string settings)
        {
            var builder = ApiRouteBuilder.CreateDefault($"Plugins/{id}/Settings");
            return client.PutAsync<PluginSettingsParameters>(builder.ToString(), new PluginSettingsParameters
            {
                Settings = settings
            });
        }
    }
}

/*
 * Extension methods that manage the license through the Admin/Activation route. A DELETE removes
 * it, and a POST sends the given activation bytes as LicenseData in ActivateRequestParameters.
 */
using System.Threading.Tasks;
using Rallatro.Http.Administration;
using Microsoft.AspNetCore.SignalR.Protocol;
using Newtonsoft.Json;


namespace Rallatro.Http.Administration
{
    public static class ActivationExtensions
    {
        public static Task RemoveLicense(this RestClient client)
        {
            var route = ApiRouteBuilder.CreateDefault("Admin/Activation");
            return client.DeleteAsync(route.ToString());
        }

        public static Task ActivateLicense(this RestClient client, byte[] activationBlock)
        {
            var route = ApiRouteBuilder.CreateDefault("Admin/Activation");
            return client.PostAsync(route.ToString(), new Interop.ActivateRequestParameters() { LicenseData = activationBlock });
        }
    }
}

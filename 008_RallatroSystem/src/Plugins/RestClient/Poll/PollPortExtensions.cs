/*
 * Reads, creates, updates, unblocks and deletes poll ports, and reads the overall port status.
 * Most routes are built by interpolating an EntityIdentifier into the path string. Delete passes
 * id.Value instead. Create and update carry a force flag in the query string.
 */
using System.Threading.Tasks;
using Rallatro;
using Rallatro.Common;
using Rallatro.Interop;
using Rallatro.Models;
using Rallatro.Poll;
using PollPort = Rallatro.Models.PollPort;

namespace Rallatro.Http.Poll
{
    public static class PollPortExtensions
    {
        public static Task<PollPortStatus> GetPollPortStatus(this RestClient client)
        {
            var builder = ApiRouteBuilder.CreateDefault("Poll/PollPorts/Status");
            return client.GetAsync<PollPortStatus>(builder.ToString());
        }

        public static Task<PollPortView> GetPollPortById(this RestClient client, EntityIdentifier id)
        {
            // The id is placed in the path through its interpolated string form.
            var builder = ApiRouteBuilder.CreateDefault($"Poll/PollPorts/{id}");
            return client.GetAsync<PollPortView>(builder.ToString());
        }

        /// <summary>
        /// Получает список портов опроса.
        /// </summary>
        /// <param name="linkType">Тип канала передачи данных. Если необходимо получить порты всех типов, нужно передать null.</param>
        /// <returns>Массив элементов <see cref="PollPortView"/></returns>
        public static Task<PollPortView[]> GetPollPortList(this RestClient client, CommunicationLink? linkType)
        {
            var builder = ApiRouteBuilder.CreateDefault("Poll/PollPorts");
            // A null linkType leaves the query empty, so all port types come back; a value adds
            // linkType=... to the query.
            if (linkType != null)
                builder.AddParameter("linkType", linkType.Value);
            return client.GetAsync<PollPortView[]>(builder.ToString());
        }

        public static Task UnblockPollPort(this RestClient client, EntityIdentifier id)
        {
            var builder = ApiRouteBuilder.CreateDefault($"Poll/PollPorts/{id}/Unblock");
            // The unblock action is a PUT with a null body; the action is named by the path alone.
            return client.PutAsync(builder.ToString(), null);
        }

        public static Task DeletePollPort(this RestClient client, EntityIdentifier portId)
        {
            // DeleteByIdAsync always appends force with its default false here.
            return client.DeleteByIdAsync("Poll/PollPorts", portId.Value);
        }

        public static Task<BaseSaveResponseParameters> CreatePollPort(this RestClient client, PollPort port, bool force)
        {
            // force is sent as a query parameter and the port as the body.
            var builder = ApiRouteBuilder.CreateDefault("Poll/PollPorts").AddParameter("force", force);
            return client.PostAsync<BaseSaveResponseParameters>(builder.ToString(), port);
        }

        public static Task<BaseSaveResponseParameters> UpdatePollPort(this RestClient client, PollPort port, bool force)
        {
            // port.Id is read to build the path, so a null port throws NullReferenceException
            // before any request.
            var builder = ApiRouteBuilder.CreateDefault($"Poll/PollPorts/{port.Id}").AddParameter("force", force);
            return client.PutAsync<BaseSaveResponseParameters>(builder.ToString(), port);
        }
    }
}

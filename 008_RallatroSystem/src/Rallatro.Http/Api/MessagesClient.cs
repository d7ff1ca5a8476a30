using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Rallatro.Administration;
using Rallatro.Core;
using Rallatro.Data;
using Rallatro.Interop;
using Rallatro.Interop.Login;
using Rallatro.Models;
using Rallatro.Models.Analysis;
using Rallatro.Models.Analysis.Nodes.ContractAnalysis;
using Rallatro.Models.Diagrams;

namespace Rallatro.Http.Api
{
    /// <summary>
    /// Клиент REST API для работы с очередью сообщений.
    /// </summary>
    public class MessagesClient : ApiClientBase
    {
        /// <summary>
        /// Инициализирует клиента для указанного HTTP-клиента сервера.
        /// </summary>
        /// <param name="client">HTTP-клиент сервера.</param>
        public MessagesClient(RestClientBase client)
            : base(client)
        {
        }

        /// <summary>
        /// Получает журнал сообщений за период.
        /// </summary>
        public Task<ICollection<MessageEntry>> GetMessageLogAsync(DateTime startDate, DateTime endDate)
        {
            return GetJsonAsync<ICollection<MessageEntry>>(Route("Admin/Messages").AddDateInterval(startDate, endDate));
        }

        /// <summary>
        /// Выполняет команду управления сообщением.
        /// </summary>
        public Task ControlMessageAsync(int messageId, MessageControlCommand command)
        {
            return PutJsonAsync(Route("Admin/Messages").AddRoute(messageId).AddRoute(command), null);
        }
    }
}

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
    /// Клиент REST API для работы с уведомлениями пользователя.
    /// </summary>
    public class NotificationsClient : ApiClientBase
    {
        /// <summary>
        /// Инициализирует клиента для указанного HTTP-клиента сервера.
        /// </summary>
        /// <param name="client">HTTP-клиент сервера.</param>
        public NotificationsClient(RestClientBase client)
            : base(client)
        {
        }

        /// <summary>
        /// Получает уведомления пользователя.
        /// </summary>
        public Task<GetNotificationsResponseParameters> GetNotificationsAsync()
        {
            return GetJsonAsync<GetNotificationsResponseParameters>(Route("Notifications"));
        }

        /// <summary>
        /// Получает уведомления пользователя за период.
        /// </summary>
        public Task<GetNotificationsResponseParameters> GetNotificationsForPeriodAsync(DateTime startDate, DateTime endDate)
        {
            return GetJsonAsync<GetNotificationsResponseParameters>(Route("Notifications").AddDateInterval(startDate, endDate));
        }

        /// <summary>
        /// Удаляет уведомление.
        /// </summary>
        public Task DeleteByIdAsync(int id)
        {
            return DeleteJsonAsync(Route("Notifications").AddRoute(id));
        }
    }
}

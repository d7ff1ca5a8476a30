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
    /// Клиент REST API для работы с мониторингом суммарных текущих данных.
    /// </summary>
    public class SummaryCurrentsMonitorClient : ApiClientBase
    {
        /// <summary>
        /// Инициализирует клиента для указанного HTTP-клиента сервера.
        /// </summary>
        /// <param name="client">HTTP-клиент сервера.</param>
        public SummaryCurrentsMonitorClient(RestClientBase client)
            : base(client)
        {
        }

        /// <summary>
        /// Получает параметры профиля мониторинга.
        /// </summary>
        public Task<GetSummaryCurrentsMonitorResponseParameters> GetParametersAsync(int profileId)
        {
            return GetJsonAsync<GetSummaryCurrentsMonitorResponseParameters>(Route("Poll/SummaryCurrentsMonitor").AddRoute(profileId));
        }

        /// <summary>
        /// Задает точки учета профиля мониторинга.
        /// </summary>
        public Task SetParametersAsync(int profileId, SetSummaryCurrentsMonitorRequestParameters request)
        {
            return PutJsonAsync(Route("Poll/SummaryCurrentsMonitor").AddRoute(profileId), request);
        }

        /// <summary>
        /// Запускает мониторинг по профилю.
        /// </summary>
        public Task StartAsync(int profileId, StartSummaryCurrentsMonitorRequestParameters request)
        {
            return PostJsonAsync(Route("Poll/SummaryCurrentsMonitor").AddRoute(profileId).AddRoute("Start"), request);
        }

        /// <summary>
        /// Останавливает мониторинг.
        /// </summary>
        public Task StopAsync()
        {
            return PostJsonAsync(Route("Poll/SummaryCurrentsMonitor/Stop"), null);
        }

        /// <summary>
        /// Получает состояние мониторинга.
        /// </summary>
        public Task<SummaryCurrentsMonitorControlResponseParameters> GetStatusAsync()
        {
            return GetJsonAsync<SummaryCurrentsMonitorControlResponseParameters>(Route("Poll/SummaryCurrentsMonitor/Status"));
        }

        /// <summary>
        /// Получает профили мониторинга.
        /// </summary>
        public Task<ICollection<ScmProfile>> GetProfilesAsync()
        {
            return GetJsonAsync<ICollection<ScmProfile>>(Route("Poll/SummaryCurrentsMonitor/Profiles"));
        }

        /// <summary>
        /// Создает профиль мониторинга.
        /// </summary>
        public Task<BaseSaveResponseParameters> CreateProfileAsync(ScmProfile profile)
        {
            return PostJsonAsync<BaseSaveResponseParameters>(Route("Poll/SummaryCurrentsMonitor/Profiles"), profile);
        }

        /// <summary>
        /// Изменяет профиль мониторинга.
        /// </summary>
        public Task UpdateProfileAsync(int id, ScmProfile profile)
        {
            return PutJsonAsync(Route("Poll/SummaryCurrentsMonitor/Profiles").AddRoute(id), profile);
        }

        /// <summary>
        /// Удаляет профиль мониторинга.
        /// </summary>
        public Task DeleteProfileAsync(int id)
        {
            return DeleteJsonAsync(Route("Poll/SummaryCurrentsMonitor/Profiles").AddRoute(id));
        }
    }
}

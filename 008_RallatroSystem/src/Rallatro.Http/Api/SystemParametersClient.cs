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
    /// Клиент REST API для работы с системными параметрами.
    /// </summary>
    public class SystemParametersClient : ApiClientBase
    {
        /// <summary>
        /// Инициализирует клиента для указанного HTTP-клиента сервера.
        /// </summary>
        /// <param name="client">HTTP-клиент сервера.</param>
        public SystemParametersClient(RestClientBase client)
            : base(client)
        {
        }

        /// <summary>
        /// Изменяет системные параметры.
        /// </summary>
        public Task UpdateParametersAsync(bool runDataBaseMaintenance, bool force, SystemParametersContainer parameters)
        {
            return PutJsonAsync(Route("Admin/SystemParameters").AddParameter("runDataBaseMaintenance", runDataBaseMaintenance).AddParameter("force", force), parameters);
        }

        /// <summary>
        /// Отправляет тестовое письмо с заданными параметрами SMTP.
        /// </summary>
        public Task TestSmtpSettingsAsync(TestSmtpSettingsRequest request)
        {
            return PostJsonAsync(Route("Admin/SystemParameters/TestSmtp"), request);
        }
    }
}

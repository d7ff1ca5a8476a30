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
    /// Клиент REST API для работы с объявлениями.
    /// </summary>
    public class AnnouncementsClient : ApiClientBase
    {
        /// <summary>
        /// Инициализирует клиента для указанного HTTP-клиента сервера.
        /// </summary>
        /// <param name="client">HTTP-клиент сервера.</param>
        public AnnouncementsClient(RestClientBase client)
            : base(client)
        {
        }

        /// <summary>
        /// Создает объявление.
        /// </summary>
        public Task<BaseSaveResponseParameters> CreateAnnouncementAsync(EditAnnouncementParameters request)
        {
            return PostJsonAsync<BaseSaveResponseParameters>(Route("Announcements"), request);
        }

        /// <summary>
        /// Изменяет объявление.
        /// </summary>
        public Task<BaseSaveResponseParameters> UpdateAnnouncementAsync(int id, EditAnnouncementParameters request)
        {
            return PutJsonAsync<BaseSaveResponseParameters>(Route("Announcements").AddRoute(id), request);
        }
    }
}

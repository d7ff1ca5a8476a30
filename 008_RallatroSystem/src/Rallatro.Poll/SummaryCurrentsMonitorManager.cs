using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rallatro.Http;
using Rallatro.Http.Api;
using Rallatro.Interop;
using Rallatro.Models;
using Rallatro.Poll;

namespace Rallatro.Poll
{
    /// <summary>
    /// Обеспечивает взаимодействие с сервером в части работы с контролем суммарных токов.
    /// </summary>
    public class SummaryCurrentsMonitorManager : ServerObject
    {
        /// <summary>
        /// Идентификатор профиля по умолчанию.
        /// </summary>
        public const int DefaultScmProfileId = 1;

        /// <summary>
        /// Инициализирует экземпляр класса.
        /// </summary>
        /// <param name="server">Соединение с сервером.</param>
        internal SummaryCurrentsMonitorManager(RallatroServer server)
            : base(server)
        {
        }

        /// <summary>
        /// Получает параметры настройки контроля суммарных токов для профиля с указанным идентификатором.
        /// </summary>
        /// <param name="profile">Профиль.</param>
        /// <exception cref="ArgumentNullException">Если значение параметра "profile" равно null.</exception>
        public Task<SummaryCurrentsMonitorParam> GetParametersAsync(ScmProfile profile)
        {
            // The public overloads take a profile object and forward its Id. The parameterless
            // overloads use DefaultScmProfileId, which is 1.
            if (profile == null)
            {
                throw new ArgumentNullException("profile");
            }

            return GetParametersAsync(profile.Id);
        }

        /// <summary>
        /// Получает параметры настройки контроля суммарных токов для профиля по умолчанию.
        /// </summary>
        public Task<SummaryCurrentsMonitorParam> GetParametersAsync()
        {
            return GetParametersAsync(DefaultScmProfileId);
        }

        /// <summary>
        /// Builds the parameter set for one profile. Each measure point in the response becomes a
        /// framework MeasurePoint with its servicing status, and its limits are copied unchanged.
        /// </summary>
        private async Task<SummaryCurrentsMonitorParam> GetParametersAsync(int profileId)
        {
            // Uses a separate client copy with twice the server's default timeout; for example, 30
            // seconds becomes 60. The shared Client keeps its own timeout, and the copy is
            // disposed when this method finishes.
            using (var restCopy = Client.CreateCopy(TimeSpan.FromSeconds(Server.DefaultRequestTimeout * 2)))
            {
                var scmClient = new SummaryCurrentsMonitorClient(restCopy);
                var response = await scmClient.GetParametersAsync(profileId).ConfigureAwait(false);

                var result = new SummaryCurrentsMonitorParam
                {
                    ProfileId = profileId,
                };
                var measurePointParams = new List<SummaryCurrentsMonitorMeasurePointParam>();
                // Statuses are loaded once and then looked up for each point, instead of being
                // requested per measure point.
                var servicingStatuses = await Server.ServicingStatus.GetListAsync();
                foreach (var param in response.MeasurePointParameters)
                {
                    // First throws InvalidOperationException if a measure point refers to a
                    // servicing status id that is not in the loaded list.
                    var p = new SummaryCurrentsMonitorMeasurePointParam
                    {
                        MeasurePoint = Server.MeasurePoints.CreateMeasurePointFromInteropObject(param.MeasurePoint, servicingStatuses.First(x => x.Id == param.MeasurePoint.ServicingStatusId)),
                        M1_min = param.M1_min,
                        M1_max = param.M1_max,
                        M2_min = param.M2_min,
                        M2_max = param.M2_max,
                        t1_min = param.t1_min,
                        t1_max = param.t1_max,
                        t2_min = param.t2_min,
                        t2_max = param.t2_max,
                        P1_min = param.P1_min,
                        P1_max = param.P1_max,
                        P2_min = param.P2_min,
                        P2_max = param.P2_max,
                        dQ_min = param.dQ_min,
                        dQ_max = param.dQ_max
                    };

                    measurePointParams.Add(p);
                }

                result.MeasurePointParameters = measurePointParams.ToArray();
                // MaxTimeDiff is in seconds, per SummaryCurrentsMonitorParam.
                result.MaxTimeDiff = response.MaxTimeDiff;

                return result;
            }
        }

        /// <summary>
        /// Each call builds a new client over the shared Client, so these requests use the default
        /// timeout.
        /// </summary>
        private SummaryCurrentsMonitorClient GetScmClient()
        {
            return new SummaryCurrentsMonitorClient(Client);
        }

        /// <summary>
        /// Устанавливает контролируемые точки измерения для профиля по умолчанию.
        /// </summary>
        /// <param name="measurePointIds">Контролируемые точки измерения.</param>
        public Task SetParametersAsync(int[] measurePointIds)
        {
            return SetParametersAsync(DefaultScmProfileId, measurePointIds);
        }

        /// <summary>
        /// Устанавливает контролируемые точки измерения для указанного профиля.
        /// </summary>
        /// <param name="profile">Профиль.</param>
        /// <param name="measurePointIds">Контролируемые точки измерения.</param>
        /// <exception cref="ArgumentNullException">Если "profile" равен null.</exception>
        public Task SetParametersAsync(ScmProfile profile, int[] measurePointIds)
        {
            if (profile == null)
            {
                throw new ArgumentNullException("profile");
            }

            return SetParametersAsync(profile.Id, measurePointIds);
        }

        /// <summary>
        /// The id array is passed on as is, with no null or empty check.
        /// </summary>
        private Task SetParametersAsync(int profileId, int[] measurePointIds)
        {
            var scmClient = GetScmClient();
            return scmClient.SetParametersAsync(profileId, new SetSummaryCurrentsMonitorRequestParameters
            {
                MeasurePointIds = measurePointIds
            });
        }

        /// <summary>
        /// Запускает контроль суммарных токов для указанного профиля.
        /// </summary>
        /// <param name="profile">Профиль.</param>
        /// <exception cref="ArgumentNullException">Если "profile" равен null.</exception>
        public Task StartMonitoringAsync(ScmProfile profile)
        {
            if (profile == null)
            {
                throw new ArgumentNullException("profile");
            }

            return StartMonitoringAsync(profile.Id);
        }

        /// <summary>
        /// Запускает контроль суммарных токов для профиля по умолчанию.
        /// </summary>
        public Task StartMonitoringAsync()
        {
            return StartMonitoringAsync(DefaultScmProfileId);
        }

        private Task StartMonitoringAsync(int profileId)
        {
            var scmClient = GetScmClient();
            // The start request carries the current user session id.
            return scmClient.StartAsync(profileId, new StartSummaryCurrentsMonitorRequestParameters
            {
                UserConnectionId = Server.UserSessionId
            });
        }

        /// <summary>
        /// Останавливает контроль суммарных токов.
        /// </summary>
        public Task StopMonitoringAsync()
        {
            var scmClient = GetScmClient();
            return scmClient.StopAsync();
        }

        /// <summary>
        /// Получает статус состояния работы контроля суммарных токов.
        /// </summary>
        public async Task<bool> GetMonitoringStatusAsync()
        {
            var scmClient = GetScmClient();
            var response = await scmClient.GetStatusAsync().ConfigureAwait(false);

            // True while the server reports monitoring as active.
            return response.IsActive;
        }

        /// <summary>
        /// Возвращает список профилей контроля суммарных токов.
        /// </summary>
        public Task<ICollection<ScmProfile>> GetProfilesList()
        {
            return GetScmClient().GetProfilesAsync();
        }

        /// <summary>
        /// Создает профиль контроля суммарных токов.
        /// </summary>
        /// <param name="profile">Создаваемый профиль.</param>
        /// <exception cref="ArgumentNullException">Если <paramref name="profile"/> равен null.</exception>
        public async Task CreateProfile(ScmProfile profile)
        {
            if (profile == null)
            {
                throw new ArgumentNullException("profile");
            }

            // The Id assigned by the server is written back into the caller's profile, so the same
            // object can then be passed to UpdateProfile or DeleteProfile.
            var response = await GetScmClient().CreateProfileAsync(profile);
            profile.Id = response.Id;
        }

        /// <summary>
        /// Обновляет профиль контроля суммарных токов.
        /// </summary>
        /// <param name="profile">Обновляемый профиль.</param>
        /// <exception cref="ArgumentNullException">Если <paramref name="profile"/> равен null.</exception>
        public Task UpdateProfile(ScmProfile profile)
        {
            if (profile == null)
            {
                throw new ArgumentNullException("profile");
            }

            // The profile's own Id selects which profile is updated.
            return GetScmClient().UpdateProfileAsync(profile.Id, profile);
        }

        /// <summary>
        /// Удаляет профиль контроля суммарных токов.
        /// </summary>
        /// <param name="profile">Удаляемый профиль.</param>
        public Task DeleteProfile(ScmProfile profile)
        {
            if (profile == null)
            {
                throw new ArgumentNullException("profile");
            }

            return GetScmClient().DeleteProfileAsync(profile.Id);
        }
    }
}

/*
 * Entry point for reading and saving system parameters through the server's REST client. GetAsync
 * and GetDefaultDisplayUnitsAsync fetch models and wrap them in editable objects. SetAsync gathers
 * the sections, keeps only those that report changes, and sends them in one container together
 * with the options' maintenance and force flags. Messaging settings are checked for a usable
 * sender address before a save or an SMTP test, and the manager keeps no state besides the server
 * reference.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Rallatro.Http;
using Rallatro.Http.Administration;
using Rallatro.Http.Api;
using Rallatro.Interop;
using Rallatro.Models;
using Rallatro.Utils;

namespace Rallatro.Administration
{
    /// <summary>
    /// Менеджер управления параметрами системы
    /// </summary>
    public class SystemParametersManager
    {
        /// <summary>
        /// RALLATRO сервер
        /// </summary>
        internal RallatroServer Server { get; private set; }

        /// <summary>
        /// Конструктор менеджера управления параметрами системы
        /// </summary>
        /// <param name="server">RALLATRO сервер</param>
        public SystemParametersManager(RallatroServer server)
        {
            // Fails at construction on a null server, so later calls can use Server without
            // checks.
            Server = server ?? throw new ArgumentNullException(nameof(server));
        }

        /// <summary>
        /// Получить параметры системы
        /// </summary>
        public async Task<SystemParameters> GetAsync()
        {
            var parameters = await Server.RestClient.GetSystemParameters().ConfigureAwait(false);
            // The returned object wraps the fetched container; nothing is cached here, so each
            // call makes a new request.
            return new SystemParameters(parameters);
        }

        /// <summary>
        /// Получить список ед. изм. по умолчанию
        /// </summary>
        public async Task<SystemParametersDefaultDisplayUnits> GetDefaultDisplayUnitsAsync()
        {
            var unitsDict = await Server.RestClient.GetDefaultDisplayUnits();
            // Throws KeyNotFoundException through the wrapper constructor if the server's
            // dictionary lacks any system type other than None.
            return new SystemParametersDefaultDisplayUnits(unitsDict);
        }

        /// <summary>
        /// Сохранить параметры системы
        /// </summary>
        /// <param name="parameters">Изменяемые параметры системы</param>
        /// <param name="options">Опции сохранения параметров системы</param>
        public Task SetAsync(SystemParameters parameters, SaveSystemParametersOptions options)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException(nameof(parameters));
            }

            if (options == null)
            {
                throw new ArgumentNullException(nameof(options));
            }

            // Passes every section and the options on; sections left null on the parameters object
            // are skipped when the request is built.
            return SetAsync(parameters.Diag, parameters.DiagMeasurePoint, parameters.BackupDatabase, parameters.Calculation,
                parameters.DatabaseMaintenance, parameters.GsmModem, parameters.Log, parameters.Messaging,
                parameters.Notification, parameters.Other, parameters.Poll, parameters.Update, parameters.Security, parameters.BadValuesThresholds,
                parameters.Gui, parameters.DefaultDisplayUnits, options);
        }

        /// <summary>
        /// Сохранить параметры системы
        /// </summary>
        /// <param name="diag">Параметры диагностики</param>
        /// <param name="diagMeasurePoint">Параметры диагностики для точек учета по умолчанию</param>
        /// <param name="backupDatabase">Параметры резервного копирования БД</param>
        /// <param name="calculation">Параметры расчета</param>
        /// <param name="databaseMaintenance">Параметры обслуживания БД</param>
        /// <param name="gsmModem">Параметры GSM-модема</param>
        /// <param name="log">Параметры ведения логов</param>
        /// <param name="messaging">Параметры сервиса отправки сообщений</param>
        /// <param name="notification">Параметры сервиса уведомлений</param>
        /// <param name="other">Другие параметры</param>
        /// <param name="poll">Параметры опроса</param>
        /// <param name="update">Параметры сервиса обновления</param>
        /// <param name="security">Параметры безопасности</param>
        /// <param name="badValuesThresholds">Пороги обнаружения плохих значений</param>
        /// <param name="gui">Параметры интерфейса</param>
        /// <param name="defaultDisplayUnits">Список ед. изм. по умолчанию</param>
        /// <param name="options">Опции сохранения параметров системы</param>
        public Task SetAsync(SystemParametersDiag diag, DiagMeasurePointDefaultParams diagMeasurePoint, SystemParametersBackupDatabase backupDatabase,
            SystemParametersCalculation calculation, SystemParametersDatabaseMaintenance databaseMaintenance, SystemParametersGsmModem gsmModem,
            SystemParametersLog log, SystemParametersMessaging messaging, SystemParametersNotifications notification, SystemParametersOther other,
            SystemParametersPoll poll, SystemParametersUpdate update, SystemParametersSecurity security, SystemParametersBadValuesThresholds badValuesThresholds,
            SystemParametersGui gui, SystemParametersDefaultDisplayUnits defaultDisplayUnits, SaveSystemParametersOptions options)
        {
            // A new API client over the shared REST client is built for each save.
            var client = new SystemParametersClient(Server.RestClient);

            // GetEditRequest runs while the arguments are evaluated, before any request is sent,
            // so a messaging validation error is thrown straight from SetAsync instead of through
            // the returned task.
            return client.UpdateParametersAsync(options.RunDataBaseMaintenance, options.Force,
                GetEditRequest(diag, diagMeasurePoint, backupDatabase, calculation,
                databaseMaintenance, gsmModem, log, messaging,
                notification, other, poll, update, security, badValuesThresholds,
                gui, defaultDisplayUnits, options));
        }

        /// <summary>
        /// Starts from an empty container and copies in only the sections that are non-null and
        /// report IsModified; the pattern ?.IsModified == true treats null as unchanged. For
        /// example, if only gsmModem and gui were edited, only those two models are set and every
        /// other section stays as the new container has it. Diagnostics also sends a snapshot of
        /// its node defaults, and security goes through GetParameters so that password complexity
        /// values are written into its model first.
        /// </summary>
        private SystemParametersContainer GetEditRequest(SystemParametersDiag diag, DiagMeasurePointDefaultParams diagMeasurePoint, SystemParametersBackupDatabase backupDatabase,
            SystemParametersCalculation calculation, SystemParametersDatabaseMaintenance databaseMaintenance, SystemParametersGsmModem gsmModem,
            SystemParametersLog log, SystemParametersMessaging messaging, SystemParametersNotifications notification, SystemParametersOther other,
            SystemParametersPoll poll, SystemParametersUpdate update, SystemParametersSecurity security, SystemParametersBadValuesThresholds badValuesThresholds,
            SystemParametersGui gui, SystemParametersDefaultDisplayUnits defaultDisplayUnits, SaveSystemParametersOptions options)
        {
            var request = new SystemParametersContainer();

            if (backupDatabase?.IsModified == true)
            {
                request.SystemParameters.BackupDatabase = backupDatabase.Model;
            }

            if (calculation?.IsModified == true)
            {
                request.SystemParameters.Calculation = calculation.Model;
            }

            if (databaseMaintenance?.IsModified == true)
            {
                request.SystemParameters.DatabaseMaintenance = databaseMaintenance.Model;
            }

            if (diag?.IsModified == true)
            {
                request.SystemParameters.Diag = diag.Model;
                request.DefaultNodeDiagParameters = diag.DiagNode.ToArray();
            }

            // Unlike the other sections, measure point diagnostic defaults have no modified flag
            // and are sent whenever they are given.
            if (diagMeasurePoint != null)
            {
                request.DefaultMeasurePointDiagParameters = diagMeasurePoint;
            }

            if (gsmModem?.IsModified == true)
            {
                request.SystemParameters.GsmModem = gsmModem.Model;
            }

            if (log?.IsModified == true)
            {
                request.SystemParameters.Log = log.Model;
            }

            if (messaging?.IsModified == true)
            {
                // Runs before the model is attached, so an invalid sender address stops the whole
                // save.
                ValidateMessagingParameters(messaging);
                request.SystemParameters.Messaging = messaging.Model;
            }

            if (notification?.IsModified == true)
            {
                request.SystemParameters.Notification = notification.Model;
            }

            if (other?.IsModified == true)
            {
                request.SystemParameters.Other = other.Model;
            }

            if (poll?.IsModified == true)
            {
                request.SystemParameters.Poll = poll.Model;
            }

            if (security?.IsModified == true)
            {
                // GetParameters is used instead of a Model property because it copies the password
                // complexity settings into the model before returning it.
                request.SystemParameters.Security = security.GetParameters();
            }

            if (update?.IsModified == true)
            {
                request.SystemParameters.Update = update.Model;
            }

            if (badValuesThresholds?.IsModified == true)
            {
                request.SystemParameters.BadValuesThreshold = badValuesThresholds.Model;
            }

            if (gui?.IsModified == true)
            {
                request.SystemParameters.Gui = gui.Model;
            }

            if (defaultDisplayUnits?.IsModified == true)
            {
                request.SystemParameters.DefaultDisplayUnits = defaultDisplayUnits.Model;
            }

            return request;
        }

        private void ValidateMessagingParameters(SystemParametersMessaging messaging)
        {
            // Sender checks apply only when an SMTP server is set; with no server, an empty or
            // malformed sender address passes.
            if (!string.IsNullOrEmpty(messaging.SmtpServer))
            {
                if (string.IsNullOrEmpty(messaging.SmtpSenderAddress))
                {
                    throw new RallatroException("Необходимо указать адрес отправителя.");
                }

                // The format is checked by EmailUtils.IsValidAddress only after the empty case has
                // been rejected, so the two error messages stay distinct.
                if (!EmailUtils.IsValidAddress(messaging.SmtpSenderAddress))
                {
                    throw new RallatroException("Адрес отправителя задан неверно.");
                }
            }
        }

        public async Task SendSmtpTestMessage(SystemParametersMessaging parameters, SendSmtpTestMessageOptions options)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException(nameof(parameters));
            }

            // Validation runs inside the async method, so its exception is reported through the
            // returned task.
            ValidateMessagingParameters(parameters);
            // The test uses a copy of the REST client with a two-minute timeout, which is disposed
            // once the call finishes or fails.
            using (var client = Server.RestClient.CreateCopy(TimeSpan.FromMinutes(2)))
            {
                var apiClient = new SystemParametersClient(client);

                try
                {
                    // Sends the current, unsaved messaging model, so settings can be tested before
                    // SetAsync stores them.
                    await apiClient.TestSmtpSettingsAsync(new TestSmtpSettingsRequest
                    {
                        EmailAddress = options.EmailAddress,
                        Messaging = parameters.Model
                    });
                }
                catch (Exception ex)
                {
                    // Any failure is rethrown as RallatroException carrying only the original
                    // message text.
                    throw new RallatroException(ex.Message);
                }
            }
        }
    }
}

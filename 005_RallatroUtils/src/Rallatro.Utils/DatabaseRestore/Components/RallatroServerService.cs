using System;
using System.ServiceProcess;
using Microsoft.Win32;
using System.Security.Permissions;
using Rallatro.Utils;

namespace Rallatro.Tools.DatabaseRestore
{
    /// <summary>
    /// Класс для работы с системным сервисом сервера ЛЭРС УЧЁТ.
    /// </summary>
    internal class RallatroServerService
    {
        /// <summary>
        /// Имя сервиса.
        /// </summary>
        private const string serviceName = "RallatroServer";

        /// <summary>
        /// Объект для работы с сервисом.
        /// </summary>
        private static ServiceController serviceController;

        /// <summary>
        /// Определяет имя сервиса.
        /// </summary>
        internal static string Name
        {
            get { return RallatroServerService.serviceName; }
        }

        /// <summary>
        /// Состояние службы.
        /// </summary>
        internal static bool Exist
        {
            get
            {
                return serviceController != null;
            }
        }

        /// <summary>
        /// Инициализация службы.
        /// </summary>
        internal static void Initialize()
        {
            // Must run before any member other than Name and Exist; until then those members throw
            // InvalidOperationException.
            try
            {
                serviceController = GetService();
            }
            catch (InvalidOperationException ex)
            {
                // Raised by the Status read in GetService when the service is not installed; Exist
                // then reports false.
                serviceController = null;
            }
        }

        /// <summary>
        /// Получить имя учётной записи, под которой запускается сервис.
        /// </summary>
        /// <returns>Имя учётной записи.</returns>
        internal static string GetAccountName()
        {
            if (serviceController == null) throw new InvalidOperationException("Служба сервера ЛЭРС УЧЕТ не найдена. serviceController = null.");
            // Reads the logon account from the service's registry key. ".\svc" becomes ".\SVC" and
            // then "PC1\SVC" on machine PC1; a value like "LocalSystem" is only upper-cased.
            string accountName = (string)Registry.LocalMachine.OpenSubKey(String.Format(@"SYSTEM\CurrentControlSet\Services\{0}", serviceName)).GetValue("ObjectName");
            return accountName.ToUpper().Replace(@".\", Environment.MachineName + @"\");
        }

        /// <summary>
        /// Получить текущее состояние службы.
        /// </summary>
        /// <returns>Текущее состояние службы.</returns>
        internal static ServiceControllerStatus Status
        {
            get
            {
                if (serviceController == null) throw new InvalidOperationException("Служба сервера ЛЭРС УЧЕТ не найдена. serviceController = null.");
                // ServiceController caches Status, so Refresh is needed to see the current state.
                serviceController.Refresh();
                return serviceController.Status;
            }
        }

        /// <summary>
        /// Остановить службу.
        /// </summary>
        [ServiceControllerPermission(SecurityAction.Assert)]
        internal static void Stop()
        {
            if (serviceController == null) throw new InvalidOperationException("Служба сервера ЛЭРС УЧЕТ не найдена. serviceController = null.");
            serviceController.Refresh();
            // Already stopped or stopping: nothing is done. Stop does not wait; callers use
            // WaitForStatus.
            if (serviceController.Status != ServiceControllerStatus.Stopped && serviceController.Status != ServiceControllerStatus.StopPending)
            {
                if (serviceController.CanStop)
                {
                    try
                    {
                        serviceController.Stop();
                    }
                    catch (Exception ex)
                    {
                        // The original exception survives only as message text; it is not kept as
                        // an inner exception.
                        throw new RallatroException(String.Format("Ошибка при выполнении остановки службы {0}.\r\n{1} ", serviceName, ExceptionUtils.JoinMessages(ex)));
                    }
                }
                else
                {
                    throw new RallatroException(String.Format("Служба {0} не может быть остановлена.", serviceName));
                }
            }
        }

        /// <summary>
        /// Запустить службу.
        /// </summary>
        [ServiceControllerPermission(SecurityAction.Assert)]
        internal static void Start()
        {
            if (serviceController == null) throw new InvalidOperationException("Служба сервера ЛЭРС УЧЕТ не найдена. serviceController = null.");
            serviceController.Refresh();
            // Start does not wait for Running. InvalidOperationException from Start propagates to
            // the caller.
            if (serviceController.Status != ServiceControllerStatus.Running && serviceController.Status != ServiceControllerStatus.StartPending)
            {
                serviceController.Start();
            }
        }

        /// <summary>
        /// Ожидать перехода службы в состояние <paramref name="status"/>.
        /// </summary>
        /// <param name="status">Желаемое состояние.</param>
        /// <param name="timeout">Таймаут.</param>
        internal static void WaitForStatus(ServiceControllerStatus status, TimeSpan timeout)
        {
            if (serviceController == null) throw new InvalidOperationException("Служба сервера ЛЭРС УЧЕТ не найдена. serviceController = null.");
            // Throws System.ServiceProcess.TimeoutException if the status is not reached within
            // timeout.
            serviceController.WaitForStatus(status, timeout);
        }

        /// <summary>
        /// Получить сервис сервера ЛЭРС.
        /// </summary>
        /// <returns>Сервис сервера ЛЭРС если он есть в системе.</returns>
        /// <exception cref="Exception">В случае, если сервиса нет на машине.</exception>
        private static ServiceController GetService()
        {
            // The constructor does not check that the service exists; the Status read below throws
            // InvalidOperationException for an unknown name.
            ServiceController _serviceController = new ServiceController(serviceName);
            //несмотря на то, что следующая строка не несёт никакой смысловой нагрузки, она нужна для дополнительных проверок
            ServiceControllerStatus serviceStatus = _serviceController.Status;

            return _serviceController;
        }

        /// <summary>
        /// Освобождает все занимаемые сервисом ресурсы.
        /// </summary>
        public static void Dispose()
        {
            // Can be called when the service was not found, because a null controller is skipped.
            if (serviceController != null)
            {
                serviceController.Dispose();
            }
        }
    }
}

using System;
using System.ServiceProcess;
using Microsoft.Win32;

namespace Rallatro.Tools.DatabaseRestore
{
    /// <summary>
    /// Класс для работы с системным сервисом обновления системы ЛЭРС УЧЕТ.
    /// </summary>
    internal class RallatroUpdateService
    {
        /// <summary>
        /// Имя сервиса.
        /// </summary>
        private const string SERVICE_NAME = "RALLATROUpdateService";

        /// <summary>
        /// Объект для работы с сервисом.
        /// </summary>
        private static ServiceController serviceController;

        /// <summary>
        /// Определяет имя сервиса.
        /// </summary>
        internal static string Name
        {
            get { return RallatroUpdateService.SERVICE_NAME; }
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
            // As with the server service, a missing service leaves the controller null and Exist
            // false.
            try
            {
                serviceController = GetService();
            }
            catch (InvalidOperationException ex)
            {
                serviceController = null;
            }
        }

        /// <summary>
        /// Получить имя учётной записи, под которой запускается сервис.
        /// </summary>
        /// <returns>Имя учётной записи.</returns>
        internal static string GetAccountName()
        {
            if (serviceController == null) throw new InvalidOperationException("Служба обновления не найдена. serviceController = null.");
            string accountName = (string)Registry.LocalMachine.OpenSubKey(String.Format(@"SYSTEM\CurrentControlSet\Services\{0}", SERVICE_NAME)).GetValue("ObjectName");
            // Same normalization as for the server service: upper-cased, with ".\" replaced by the
            // machine name.
            return accountName.ToUpper().Replace(@".\", Environment.MachineName + @"\");
        }

        /// <summary>
        /// Получить сервис сервера ЛЭРС.
        /// </summary>
        /// <returns>Сервис сервера ЛЭРС если он есть в системе.</returns>
        /// <exception cref="Exception">В случае, если сервиса нет на машине.</exception>
        private static ServiceController GetService()
        {
            // The constructor does not check that the service exists; the Status read below throws
            // for an unknown name.
            ServiceController _serviceController = new ServiceController(SERVICE_NAME);
            //несмотря на то, что следующая строка не несёт никакой смысловой нагрузки, она нужна для дополнительных проверок

            ServiceControllerStatus serviceStatus = _serviceController.Status;
            return _serviceController;
        }

        /// <summary>
        /// Освобождает все занимаемые сервисом ресурсы.
        /// </summary>
        public static void Dispose()
        {
            // Can be called when the service was not found.
            if (serviceController != null)
            {
                serviceController.Dispose();
            }
        }
    }
}

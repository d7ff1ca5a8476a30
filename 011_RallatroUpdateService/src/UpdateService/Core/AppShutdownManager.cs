using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Text.RegularExpressions;
using NLog;

namespace Rallatro.UpdateService.Core
{
    /// <summary>
    /// Менеджер для завершения работы приложений (служб/процессов) и их последующего запуска.
    /// </summary>
    internal class AppShutdownManager
    {
        /// <summary>
        /// Журнал логирования.
        /// </summary>
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Список имен служб, которые необходимо перезапустить.
        /// </summary>
        private readonly List<string> serviceRestartList = new List<string>();

        /// <summary>
        /// Определяет, успешно ли завершена остановка приложений.
        /// </summary>
        private bool isShutdownFulfilled = false;

        /// <summary>
        /// Служба.
        /// </summary>
        public List<string> Services { get; } = new List<string>();

        /// <summary>
        /// Процесс.
        /// </summary>
        public List<string> Processes { get; } = new List<string>();

        /// <summary>
        /// Завершить приложения.
        /// </summary>
        public void Shutdown()
        {
            // Only services stopped by this call are recorded. Services that were already stopped,
            // already stopping or not installed are never started again by Restart or by the
            // rollback below.
            serviceRestartList.Clear();

            try
            {
                // GetFullServiceNames returns a lazy Except query, so wildcard expansion and its
                // UpdateException happen here, inside the try. The update service's own name is
                // always filtered out.
                foreach (var serviceName in GetFullServiceNames(this.Services))
                {
                    // ShutdownService returns false when the service is missing, already stopped,
                    // or already stopping when it is reached, so only services this call stopped
                    // get added.
                    if (ShutdownService(serviceName) == true)
                    {
                        serviceRestartList.Add(serviceName);
                    }
                }

                // Processes are killed after all services are stopped. Restart never relaunches
                // them.
                foreach (var processName in this.Processes)
                {
                    ShutdownProcess(processName);
                }
            }
            catch
            {
                // Any failure, including a process that cannot be killed, restarts the services
                // already stopped and then rethrows. StartService only logs its own failures, so
                // one service that fails to start does not prevent the others.
                foreach (var serviceName in serviceRestartList)
                {
                    StartService(serviceName);
                }

                serviceRestartList.Clear();
                // isShutdownFulfilled stays false here, so a Restart after a failed Shutdown
                // throws InvalidOperationException.
                throw;
            }

            this.isShutdownFulfilled = true;
        }

        /// <summary>
        /// Перезапустить приложения.
        /// </summary>
        /// <param name="isRebootRequired"> Флаг необходимости перезагрузки компьютера. </param>
        public void Restart(bool isRebootRequired)
        {
            // Restart needs a completed Shutdown first. The flag is reset at the end, so a second
            // Restart without another Shutdown throws.
            if (this.isShutdownFulfilled != true)
            {
                throw new InvalidOperationException("Завершение работы приложений не было произведено.");
            }

            if (serviceRestartList.Count > 0)
            {
                // When a reboot is required, the stopped services are left stopped and only a
                // warning is logged.
                if (isRebootRequired != true)
                {
                    logger.Info("Перезапуск служб...");
                    foreach (var serviceName in serviceRestartList)
                    {
                        StartService(serviceName);
                    }
                }
                else
                {
                    logger.Warn("Остановленные службы не перезапущены, т.к. требуется перезагрузка компьютера.");
                }
            }

            // serviceRestartList is kept here. The next Shutdown clears it before recording
            // anything new.
            this.isShutdownFulfilled = false;
        }

        /// <summary>
        /// Завершить процесс.
        /// </summary>
        /// <param name="processName"> Имя процесса. </param>
        private void ShutdownProcess(string processName)
        {
            System.Diagnostics.Process[] processesToShutdown;

            try
            {
                string fileNameWithoutExt = processName;

                // string.Compare is case-sensitive, so only a lowercase ".exe" is stripped. For
                // example, "Rallatro.Client.exe" becomes "Rallatro.Client".
                if (string.Compare(Path.GetExtension(processName), ".exe") == 0)
                {
                    // http://msdn.microsoft.com/en-us/library/system.diagnostics.process.getprocessesbyname.aspx
                    // The extension portion of the fileName, if specified, is ignored. 
                    // For example, the following .exe names are treated equivalently: "calc.exe", "calc.dll", "calc.", and "calc".
                    fileNameWithoutExt = Path.ChangeExtension(processName, null);
                }

                // GetProcessesByName returns an empty array when nothing matches, so a process
                // that is not running is skipped without error.
                processesToShutdown = Process.GetProcessesByName(fileNameWithoutExt);
            }
            catch (Exception e)
            {
                throw new UpdateException("Не удалось получить информацию о процессах. " + e.GetBaseException().Message);
            }

            try
            {
                foreach (var process in processesToShutdown)
                {
                    try
                    {
                        process.Kill();
                        // Waits up to 20000 ms (20 s) for the killed process to exit.
                        process.WaitForExit(20000);
                    }
                    catch (Exception e)
                    {
                        // Kill can fail because the process exited between enumeration and Kill.
                        // Checking HasExited treats that case as success. If HasExited itself
                        // cannot be read, hasExited stays false and the failure is reported.
                        bool hasExited = false;
                        try
                        {
                            hasExited = process.HasExited;
                        }
                        catch
                        {
                            // Если нет доступа к процессу (получение информации не удалось),
                            // то процесс не будет просмотрен и hasExited будет равно false, что вызовет exception
                        }

                        if (hasExited != true)
                        {
                            // This exception leaves Shutdown and triggers the restart of services
                            // already stopped.
                            throw new UpdateException(string.Format("Не удалось завершить процесс {0} с идентификатором {1}. {2}",
                                processName, process.Id, e.GetBaseException().Message));
                        }
                    }

                    logger.Info(string.Format("Процесс {0} с идентификатором {1} завершен.", processName, process.Id));
                }
            }
            finally
            {
                // Every Process returned by GetProcessesByName is disposed, including ones not
                // reached because an exception was thrown.
                foreach (var process in processesToShutdown)
                {
                    process.Dispose();
                }
            }
        }

        /// <summary>
        /// Получить список полных наименований запущенных в системе служб.
        /// </summary>
        /// <param name="services"> Список имен и шаблонов имен служб. </param>
        /// <returns> Список полных наимений служб. </returns>
        private IEnumerable<string> GetFullServiceNames(IEnumerable<string> services)
        {
            IEnumerable<string> expandedList;

            // Without any wildcard the names pass through unchanged and installed services are not
            // enumerated. A missing service is handled later by ShutdownService.
            if (services.Any(s => HasWildcard(s)) == true)
            {
                expandedList = ExpandServiceNames(services);
            }
            else
            {
                expandedList = services;
            }

            // The update service is never stopped, whether it is listed by name or matched by a
            // pattern. The comparison ignores case.
            return expandedList.Except(new[] { "RallatroUpdateService" }, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Развернуть сокращенные наименования служб.
        /// </summary>
        /// <param name="services"> Список служб. </param>
        /// <returns> Список полных наименований служб. </returns>
        private IEnumerable<string> ExpandServiceNames(IEnumerable<string> services)
        {
            ServiceController[] installedServices;
            try
            {
                // Only these two exception types are wrapped in UpdateException. Any other
                // exception propagates unchanged.
                installedServices = ServiceController.GetServices();
            }
            catch (Exception e) when (e is InvalidOperationException || e is System.ComponentModel.Win32Exception)
            {
                throw new UpdateException("Не удалось получить список служб. " + e.Message);
            }

            var expandedList = new List<string>();
            // Names without wildcards are kept as given, even if no such service is installed.
            foreach (var s in services)
            {
                if (HasWildcard(s) == true)
                {
                    foreach (var service in installedServices)
                    {
                        // Patterns are matched against ServiceName only, never against
                        // DisplayName.
                        if (IsNameMatch(service.ServiceName, s) == true)
                        {
                            // Добавляем в список, используя системное имя службы (ServiceName может не совпадать с именем, отображаемым в таблице "Службы").
                            expandedList.Add(service.ServiceName);
                        }
                    }
                }
                else
                {
                    expandedList.Add(s);
                }
            }

            // Из-за подстановки в список могут попасть дубликаты, которые необходимо удалить.
            return expandedList.Distinct(StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Определить, содержит ли строка символ подстановки.
        /// </summary>
        /// <param name="s"> Входная строка. </param>
        /// <returns> true - строка содержит символ подстановки, иначе - false. </returns>
        private bool HasWildcard(string s)
        {
            // Only '*' and '?' count as wildcards.
            return s.Contains('*') || s.Contains('?');
        }

        /// <summary>
        /// Определить, совпадает ли имя службы с заданным шаблоном.
        /// </summary>
        /// <param name="serviceName"> Имя службы. </param>
        /// <param name="searchPattern"> Шаблон поиска с возможными символами подстановки ('*', '?')</param>
        /// <returns> true - имя совпадает шаблоном, иначе - false. </returns>
        private bool IsNameMatch(string serviceName, string searchPattern)
        {
            // The pattern is anchored at both ends and case-insensitive. For example, "Rallatro.*"
            // becomes "^Rallatro[.].*$", which matches "rallatro.Server" but not "RallatroX". '?'
            // matches exactly one character.
            var regex = new Regex("^" + searchPattern.Replace(".", "[.]").Replace("*", ".*").Replace("?", ".") + "$", RegexOptions.IgnoreCase);
            return regex.IsMatch(serviceName);
        }

        /// <summary>
        /// Остановить службу.
        /// </summary>
        /// <param name="serviceName"> Имя службы. </param>
        /// <returns> true - служба была успешно остановлена, false - служба не была остановлена (не существует, отсутствует ожидание и т.п.) </returns>
        private bool ShutdownService(string serviceName)
        {
            using (var service = new ServiceController(serviceName))
            {
                ServiceControllerStatus serviceStatus;

                try
                {
                    // Status throws InvalidOperationException for a service that does not exist.
                    // That case is treated as nothing to stop.
                    serviceStatus = service.Status;
                }
                catch (InvalidOperationException)
                {
                    logger.Info(string.Format("Служба {0} не найдена на компьютере.", serviceName));
                    return false;
                }

                string serviceDisplayName = service.DisplayName;

                if (serviceStatus == ServiceControllerStatus.Stopped)
                {
                    logger.Info(string.Format("Служба '{0}' не запущена.", serviceDisplayName));
                    return false;
                }

                // A service that was already stopping is waited for, but it returns false, so it
                // will not be restarted later.
                if (serviceStatus == ServiceControllerStatus.StopPending)
                {
                    WaitForStopService(service);
                    return false;
                }

                // A running service that refuses to stop aborts the whole Shutdown.
                if (service.CanStop != true)
                {
                    throw new UpdateException(string.Format("Служба '{0}' не может быть остановлена.", serviceDisplayName));
                }

                try
                {
                    service.Stop();
                }
                catch (Exception e)
                {
                    throw new UpdateException(string.Format("Не удалось остановить службу '{0}'. {1}", serviceDisplayName, e.GetBaseException().Message));
                }

                // Waits at most one minute. A timeout becomes UpdateException and aborts Shutdown.
                WaitForStopService(service);

                // Дополнительная задержка после успешной остановки службы.
                // Необходимо для расчета контрольной суммы правильно
                // установленных компонентов выбранного обновления.
                System.Threading.Thread.Sleep(2000);

                logger.Info(string.Format("Служба '{0}' успешно остановлена.", serviceDisplayName));
                return true;
            }
        }

        /// <summary>
        /// Ожидать остановки службы.
        /// </summary>
        /// <param name="service"> Контроллер службы. </param>
        private static void WaitForStopService(ServiceController service)
        {
            try
            {
                service.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 1, 0));
            }
            catch (System.ServiceProcess.TimeoutException)
            {
                throw new UpdateException(string.Format("Вышел таймаут на остановку службы '{0}'.", service.DisplayName));
            }
        }

        /// <summary>
        /// Запустить службу.
        /// </summary>
        /// <param name="serviceName"> Имя службы. </param>
        private void StartService(string serviceName)
        {
            // A missing service and a failed Start are only logged and never thrown. This lets the
            // rollback in Shutdown and the loop in Restart continue with the remaining services.
            using (var service = new ServiceController(serviceName))
            {
                ServiceControllerStatus serviceStatus;

                try
                {
                    serviceStatus = service.Status;
                }
                catch (InvalidOperationException e)
                {
                    logger.Info(string.Format("Ошибка перезапуска остановленной службы '{0}'. {1}", serviceName, Rallatro.Utils.ExceptionUtils.JoinMessages(e)));
                    return;
                }

                string serviceDisplayName = service.DisplayName;

                if (serviceStatus == ServiceControllerStatus.Running)
                {
                    logger.Info(string.Format("Служба '{0}' уже запущена.", serviceDisplayName));
                    return;
                }

                // A service that is already starting counts as done. There is no wait for Running.
                if (serviceStatus == ServiceControllerStatus.StartPending)
                {
                    logger.Info(string.Format("Служба '{0}' находится в состоянии запуска.", serviceDisplayName));
                    return;
                }

                try
                {
                    // Start returns without waiting for the service to reach Running.
                    service.Start();
                }
                catch (Exception e)
                {
                    logger.Error(string.Format("Не удалось запустить службу '{0}'. {1}", serviceDisplayName, e.GetBaseException().Message));
                    return;
                }

                logger.Info(string.Format("Служба '{0}' успешно запущена.", serviceDisplayName));
            }
        }
    }
}

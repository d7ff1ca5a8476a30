/*
 * Starts the server's Windows service on a background worker and reports the outcome through the
 * Completed event on the owner control's thread. Start launches DoWork, which asks
 * RallatroServerService to start the service and then polls its status once a second for up to 30
 * rounds. Abort requests cancellation, which that loop checks between polls. RallatroServerService
 * must already be initialized, otherwise its calls throw InvalidOperationException.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.ServiceProcess;
using Rallatro.Utils;

namespace Rallatro.Tools.DatabaseRestore
{
    /// <summary>
    /// Класс для запуска ECE сервера в отдельном потоке.
    /// </summary>
    internal class RallatroServerStarter
    {
        /// <summary>
        /// Фоновый поток, который обрабатывает запуск сервера.
        /// </summary>
        private BackgroundWorker backgroundWorker;

        /// <summary>
        /// Родительский элемент управления.
        /// </summary>
        private Control parent;

        /// <summary>
        /// Делегат обработчика события.
        /// </summary>
        /// <param name="sender">Отправитель.</param>
        /// <param name="e">Аргументы события завершения работы фонового потока.</param>
        internal delegate void CompletedEventHandler(object sender, RunWorkerCompletedEventArgs e);

        /// <summary>
        /// Событие завершения работы.
        /// </summary>
        internal event CompletedEventHandler Completed;

        /// <summary>
        /// Инициализация класса.
        /// </summary>
        /// <param name="owner">Родительский элемент управления.</param>
        internal RallatroServerStarter(Control owner)
        {
            parent = owner;
            backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
            backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
            // Required for Abort, because CancelAsync throws InvalidOperationException when the
            // worker does not support cancellation.
            backgroundWorker.WorkerSupportsCancellation = true;
            backgroundWorker.WorkerReportsProgress = false;
        }

        /// <summary>
        /// Прерывает запуск сервера.
        /// </summary>
        internal void Abort()
        {
            // Only sets CancellationPending; DoWork checks it after each one-second wait that ends
            // without the service running, and Completed then sees e.Cancelled as true.
            backgroundWorker.CancelAsync();
        }

        /// <summary>
        /// Запускает фоновый поток.
        /// </summary>
        internal void Start()
        {
            // BackgroundWorker throws InvalidOperationException if this is called again while a
            // previous run is still busy.
            backgroundWorker.RunWorkerAsync();
        }

        #region EVENTS

        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Off the owner's thread, the handler re-invokes itself through Invoke; on that second
            // pass InvokeRequired is false and Completed is raised, with e.Error holding any
            // exception from DoWork.
            if (!parent.InvokeRequired)
            {
                if (Completed != null) Completed(sender, e);
            }
            else
            {
                parent.Invoke(new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted), new object[] { sender, e });
            }
        }

        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            //Запускаем сервис (если не запущен)
            try
            {
                RallatroServerService.Start();
            }
            catch (InvalidOperationException ex)
            {
                // Lookup or start failures become RallatroException with the same message, which
                // reaches Completed as e.Error.
                throw new RallatroException(ex.Message);
            }

            // At most 30 rounds of a one-second wait, so roughly 30 seconds before giving up.
            for (var i = 0; i < 30; i++)
            {
                try
                {
                    RallatroServerService.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 0, 1));
                }
                catch (System.ServiceProcess.TimeoutException)
                { }
                // A timed-out wait is ignored and the status is read fresh here, so the loop can
                // stop early or honour cancellation.
                if (RallatroServerService.Status == ServiceControllerStatus.Running)
                {
                    break;
                }

                if (backgroundWorker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
            }
            // Status is read again, so a service that reached Running after the last poll still
            // counts as started.
            if (RallatroServerService.Status == ServiceControllerStatus.Running)
            {
                SignalLogger.LogMessage("Сервер ЛЭРС УЧЕТ успешно запущен.");
            }
            else //не смогли запустить
            {
                var logPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\LERS\Logs\Server\server.log";
                throw new RallatroException(String.Format("Не удалось запустить службу сервера ЛЭРС УЧЕТ.\n\n" +
                    "Рекомендуется обновить систему с помощью пакета для ручного обновления ЛЭРС УЧЕТ на сайте www.rallatro.ru.\n\n" +
                    "Для дополнительной информации смотрите журнал сервера расположенный по пути \"{0}\".", logPath));
            }
        }

        #endregion
    }
}

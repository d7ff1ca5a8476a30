/*
 * Reads a device catalog on a BackgroundWorker. Import stores the driver and starts the worker.
 * DoWork calls the driver's ReadCatalog and wraps each catalog element in a DataRecord. The
 * completion handler moves to the owner control's thread before raising Completed, whose e.Result
 * holds the DataRecord array.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Rallatro.Plugins.AswegaAdapter
{
    /// <summary>
    /// Асинхронное чтение каталога
    /// </summary>
    class CatalogReader : IDisposable
    {
        #region Fields
        BackgroundWorker backgroundWorker;

        Control parent;

        Driver driver;

        #endregion

        #region Events
        internal delegate void CompletedEventHandler(object sender, RunWorkerCompletedEventArgs e);

        internal event CompletedEventHandler Completed;
        #endregion

        #region Constructor
        internal CatalogReader(Control owner)
        {
            parent = owner;
            backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += backgroundWorker_DoWork;
            backgroundWorker.RunWorkerCompleted += backgroundWorker_RunWorkerCompleted;
            backgroundWorker.WorkerReportsProgress = false;
            backgroundWorker.WorkerSupportsCancellation = true;
        }
        #endregion

        /// <summary>
        /// Запускает процесс выполнения задачи считывания каталога
        /// </summary>
        /// <param name="driver">Устройство, для которого необходимо считать каталог</param>
        internal void Import(Driver driver)
        {
            if (driver == null)
                throw new ArgumentNullException("driver");

            this.driver = driver;
            // BackgroundWorker throws InvalidOperationException while it is still busy, so Import
            // must not be called again until Completed has fired.
            backgroundWorker.RunWorkerAsync();
        }

        internal void Abort()
        {
            // CancelAsync only raises the worker's CancellationPending flag, which DoWork does not
            // check.
            backgroundWorker.CancelAsync();
        }

        #region Event handling

        /// <summary>
        /// Происходит, когда выполнение считывания будет завершено
        /// </summary>
        void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (parent.InvokeRequired)
            {
                // Re-enters this handler on the owner's thread through Invoke, which blocks the
                // calling thread until the subscribers of Completed return.
                RunWorkerCompletedEventHandler d = new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
                parent.Invoke(d, new object[] { sender, e });
            }
            else
            {
                if (Completed != null) Completed(sender, e);
            }
        }

        /// <summary>
        /// Выполняет асинхронное считывание каталога
        /// </summary>
        void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a thread-pool thread. The worker captures any exception from ReadCatalog and
            // passes it to Completed in e.Error, and reading e.Result then rethrows it.
            CatalogElement[] catalogElements = driver.ReadCatalog();

            DataRecord[] records = new DataRecord[catalogElements.Length];
            for (int i = 0; i < catalogElements.Length; i++)
                records[i] = new DataRecord(catalogElements[i]);

            e.Result = records;
        }

        #endregion

        #region IDisposable
        public void Dispose()
        {
            // The null check makes a repeated Dispose harmless.
            if (backgroundWorker != null)
            {
                backgroundWorker.Dispose();
                backgroundWorker = null;
            }
        }
        #endregion
    }
}

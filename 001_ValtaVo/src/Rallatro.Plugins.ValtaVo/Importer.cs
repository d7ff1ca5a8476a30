/*
 * Imports device archives into measure point data on the server, doing the work on a
 * BackgroundWorker so the owning WinForms control stays responsive. Import checks its argument and
 * starts the worker. The worker walks the archives in list order, runs the async per-archive
 * import synchronously, raises ResultReceived once per archive and reports one progress step each.
 * For each archive, the device and its cell bindings are resolved, data is read for each distinct
 * measure point, and it is saved as totals or as consumption. Progress and completion are
 * marshalled to the owner's thread, while ResultReceived is raised directly on the worker thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Windows.Forms;
using Rallatro.Utils;


namespace Rallatro.Plugins.ValtaVo
{
    /// <summary>
    /// Owns a single BackgroundWorker, so only one run can be active at a time; RunWorkerAsync
    /// throws InvalidOperationException while the worker is still busy.
    /// </summary>
    internal class Importer : IDisposable
    {
        /// <summary>
        /// Input for one run, kept in inputData and read both by the worker loop and by the save
        /// methods for OverwriteExisting.
        /// </summary>
        internal class ImportArgument
        {
            /// <summary>
            /// Both dates are passed unchanged to driver.GetData for every measure point of every
            /// archive.
            /// </summary>
            internal DateTime StartDate;
            internal DateTime EndDate;
            /// <summary>
            /// Must be non-null and non-empty, and is processed in list order.
            /// </summary>
            internal List<Archive> Archives;
            /// <summary>
            /// Перезаписать уже существующие данные?
            /// </summary>
            internal bool OverwriteExisting;
        }

        /// <summary>
        /// Describes the outcome of one archive, with an error status and the exception message or
        /// a success status.
        /// </summary>
        internal class ResultReceivedEventArgs
        {
            internal string FileName;
            internal ImportStatus ImportStatus;
            internal string Message;
        }

        internal delegate void CompletedEventHandler(object sender, RunWorkerCompletedEventArgs e);
        internal delegate void ProgressIncrementedEventHandler(object sender, ProgressChangedEventArgs e);
        internal delegate void ResultReceivedEventHandler(object sender, ResultReceivedEventArgs e);

        internal event ResultReceivedEventHandler ResultReceived;
        internal event CompletedEventHandler Completed;
        internal event ProgressIncrementedEventHandler ProgressIncremented;

        /// <summary>
        /// Set to null by Dispose, which is why Abort checks it first.
        /// </summary>
        BackgroundWorker backgroundWorker;
        /// <summary>
        /// Used only to test InvokeRequired and to Invoke event handlers on the owner's thread.
        /// </summary>
        Control parent;
        /// <summary>
        /// Set by Import just before the worker starts, so a later Import replaces the settings for
        /// the next run.
        /// </summary>
        ImportArgument inputData;

        Rallatro.RallatroServer _server;


        /// <summary>
        /// Создает новый экземпляр, не стартует автоматически
        /// </summary>
        internal Importer(Control owner, Rallatro.RallatroServer server)
        {
            parent = owner; // отслеживаем владельца для invoke
            _server = server;

            backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
            backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
            backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker_ProgressChanged);
            // ReportProgress throws without WorkerReportsProgress, and CancelAsync throws without
            // WorkerSupportsCancellation.
            backgroundWorker.WorkerReportsProgress = true;
            backgroundWorker.WorkerSupportsCancellation = true;
        }

        /// <summary>
        /// Returns as soon as the worker starts, and the outcome arrives through the events.
        /// </summary>
        internal void Import(ImportArgument param)
        {
            if (param == null)
                throw new ArgumentNullException("param");
            // An empty list is also rejected with ArgumentNullException, not ArgumentException.
            if (param.Archives == null || param.Archives.Count <= 0)
                throw new ArgumentNullException("param.Archives");

            this.inputData = param;
            this.backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Only requests cancellation; the flag is checked between archives, so the archive already
        /// being imported runs to completion.
        /// </summary>
        internal void Abort()
        {
            if (this.backgroundWorker != null)
                this.backgroundWorker.CancelAsync();
        }

        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // If this runs off the owner's thread, the same handler is re-invoked on it and the
            // call blocks until the Completed subscribers finish.
            if (this.parent.InvokeRequired)
                this.parent.Invoke(new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted), sender, e);
            else if (this.Completed != null)
                this.Completed(sender, e);
        }

        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Uses the same marshalling as completion, so ProgressIncremented subscribers can
            // touch controls directly.
            if (this.parent.InvokeRequired)
                this.parent.Invoke(new ProgressChangedEventHandler(backgroundWorker_ProgressChanged), sender, e);
            else if (this.ProgressIncremented != null)
                this.ProgressIncremented(sender, e);
        }

        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            foreach (Archive archive in inputData.Archives)
            {
                try
                {
                    // Setting e.Cancel makes the Completed event see Cancelled as true, and the
                    // remaining archives are skipped.
                    if (((BackgroundWorker)sender).CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }

                    // GetAwaiter().GetResult() blocks the worker thread and rethrows the original
                    // exception rather than an AggregateException, so the type tests below see the
                    // real type.
                    Import(archive, inputData.StartDate, inputData.EndDate).GetAwaiter().GetResult();

                }
                catch (Exception ex)
                {
                    // Only these types are logged and skipped; any other exception, including the
                    // plain Exception thrown for an unsupported archive type or missing cells,
                    // ends the whole run and reaches Completed as e.Error.
                    if (ex is UserException || ex is Rallatro.NoConnectionException || ex is TimeoutException ||
                        ex is Rallatro.Networking.RequestDisconnectException || ex is Rallatro.RallatroException)
                    {
                        // ошибка пользователя или связанная с требуемым оборудованием
                        // запишем ее в журнал
                        if (ResultReceived != null)
                            this.ResultReceived(this, new ResultReceivedEventArgs()
                            {
                                FileName = archive.FileName,
                                ImportStatus = ImportStatus.Error,
                                Message = ex.Message
                            });
                        // и переходим к следующему файлу
                        ((BackgroundWorker)sender).ReportProgress(1);
                        // Progress is reported for failed archives too, so the step count equals
                        // the number of archives handled.
                        continue;
                    }
                    else
                        throw;
                }
                
                // успех, запись в журнал
                if (ResultReceived != null)
                    this.ResultReceived(this, new ResultReceivedEventArgs()
                    {
                        FileName = archive.FileName,
                        ImportStatus = ImportStatus.Success,
                        Message = "Успех"
                    });

                ((BackgroundWorker)sender).ReportProgress(1);
            }
        }


        /// <summary>
        /// Releases the worker and nulls it, after which Abort does nothing and Import would throw
        /// NullReferenceException.
        /// </summary>
        public void Dispose()
        {
            if (this.backgroundWorker != null)
            {
                this.backgroundWorker.Dispose();
                this.backgroundWorker = null;
            }
        }

        /// <summary>
        /// Импортирует данные
        /// </summary>
        /// <param name="archive">архив, из которого вычитывать данные</param>
        /// <param name="startDate">дата начала</param>
        /// <param name="endDate">дата окончания</param>
        private async Task Import(Archive archive, DateTime startDate, DateTime endDate)
        {
            // Проверка поддержки формата
            if (archive.Type != Rallatro.Data.DeviceDataType.Hour &&
                archive.Type != Rallatro.Data.DeviceDataType.Day &&
                archive.Type != Rallatro.Data.DeviceDataType.Month &&
                archive.Type != Rallatro.Data.DeviceDataType.Totals)
            {
                // A plain Exception is not one of the types caught in the worker loop, so this
                // stops the whole run rather than only this file.
                throw new Exception("Поддерживаются только часовые, суточные, месячные архивы и интеграторы");
            }

            // Получаем оборудование
            Driver driver = DriverManager.GetDriverForArchive(_server, archive);
            // The device is looked up by serial number and name together with its bindings.
            Rallatro.Core.Equipment device = await driver.GetDeviceWithBindings(archive.DeviceSerialNumber, archive.DeviceName);
            if (device == null)
                throw new UserException("Устройство с серийным номером " + archive.DeviceSerialNumber + " не найдено в ЛЭРС УЧЕТ");
            // Also a plain Exception, so missing bindings end the run instead of only being
            // logged.
            if (device.Bindings == null || device.Bindings.Cells == null || device.Bindings.Cells.Length == 0)
                throw new Exception("Не удалось получить ячейки для устройства с серийным номером " + archive.DeviceSerialNumber + ".");

            // Загрузка данных
            int totalRowCount = 0;
            int totalParamCount = 0;

            // Distinct, using the default equality of MeasurePoint, makes a point bound to several
            // cells load and save once.
            Rallatro.Core.MeasurePoint[] distinctMeasurePoints = (from x in device.Bindings.Cells select x.MeasurePoint).Distinct().ToArray();
            foreach (Rallatro.Core.MeasurePoint point in distinctMeasurePoints)
            {
                // Checked point by point, so data already saved for earlier points stays saved
                // when a later point throws here.
                if (point.SystemType == Rallatro.Core.SystemType.Electricity || point.SystemType == Rallatro.Core.SystemType.Steam || point.SystemType == Rallatro.Core.SystemType.Heat)
                {
                    throw new UserException("Импорт данных для системы \"" + point.SystemType.GetDescription() + "\" не поддерживается.");
                }

                // Выбираем данные
                DeviceDataRecord[] deviceData = driver.GetData(archive, startDate, endDate);

                // Импортируем
                Tuple <int, int> result;
                // The archive type alone picks the save path; hour, day and month archives all go
                // to consumption.
                if (archive.Type == Rallatro.Data.DeviceDataType.Totals)
                {
                    // Интеграторы
                    result = await ImportTotals(point, deviceData, device.Bindings, archive, driver);
                }
                else
                {
                    // Часовые, суточные, месячные архивы
                    result = await ImportConsumption(point, deviceData, device.Bindings, archive, driver);
                }
                // Sums across points, for example (24, 3) and (0, 0) give 24 rows and 3 cells, so
                // no error is raised.
                totalRowCount += result.Item1;
                totalParamCount += result.Item2;
            }
            // Rows are checked first, so when both totals are zero the no-data message is the one
            // reported.
            if (totalRowCount <= 0)
                throw new UserException("Данные за период отсутствуют.");
            if (totalParamCount <= 0)
                throw new UserException("Нет связанныех параметров для импорта. Свяжите ячейки устройства с измеряемыми параметрами точки учета.");
        }

        /// <summary>
        /// Преобразует данные, вычитанные из архива в интеграторы, а затем сохраняет в бд ЛЭРС УЧЕТ
        /// </summary>
        /// <returns>(Кол-во загруженых строк, кол-во привязанных ячеек)</returns>
        private async Task<Tuple<int,int>> ImportTotals(Rallatro.Core.MeasurePoint measurePoint, DeviceDataRecord[] deviceData, 
            Rallatro.Core.EquipmentBindings bindings, Archive archive, Driver driver)
        {
            DataBinder dataBinder = new DataBinder(measurePoint, bindings);
            Rallatro.Data.MeasurePointTotalsRecordCollection result = dataBinder.BindTotals(deviceData);

            // Returns zeros when nothing was bound, which counts towards the no-data error in the
            // caller.
            if (result == null || result.Count == 0)
                return new Tuple<int, int>(0, 0);

            // Zero linked cells means nothing is written, although the bound row count is still
            // returned.
            int countLinkedCells = driver.GetCountLinkedCells(archive, bindings.Cells, measurePoint);

            if (countLinkedCells != 0)
            {
                // Totals are saved alongside an empty hourly consumption collection, so only the
                // totals argument carries data.
                await measurePoint.Data.SetDataAsync(new Rallatro.Data.MeasurePointConsumptionRecordCollection(Rallatro.Data.DeviceDataType.Hour), result,
                    new Rallatro.Core.MeasurePointSetConsumptionOptions() { OverwriteExistingRecords = inputData.OverwriteExisting, PressureType = Rallatro.Data.PressureType.Absolute, ElectricDataKind = Rallatro.Data.ElectricDataKind.Real });
            }
            // Returns the row count even when the save was skipped; the caller then raises the
            // no-linked-parameters error if every point had zero cells.
            return new Tuple<int, int>(result.Count, countLinkedCells);
        }

        /// <summary>
        /// Преобразует данные, вычитанные из архива в данные расхода, а затем сохраняет в бд ЛЭРС УЧЕТ
        /// </summary>
        /// <returns>(Кол-во загруженых строк, кол-во привязанных ячеек)</returns>
        private async Task<Tuple<int,int>> ImportConsumption(Rallatro.Core.MeasurePoint measurePoint, DeviceDataRecord[] deviceData,
            Rallatro.Core.EquipmentBindings bindings, Archive archive, Driver driver)
        {
            DataBinder dataBinder = new DataBinder(measurePoint, bindings);
            Rallatro.Data.MeasurePointConsumptionRecordCollection result = dataBinder.BindConsumption(deviceData, archive.Type);
            // Shifts pressures before saving, so stored values match PressureType.Absolute in the
            // save options below.
            ConvertPressure(result);
            if (result == null || result.Count == 0)
                return new Tuple<int, int>(0, 0);

            int countLinkedCells = driver.GetCountLinkedCells(archive, bindings.Cells, measurePoint);

            if (countLinkedCells != 0)
            {
                // Consumption is saved with an empty totals collection as its counterpart.
                await measurePoint.Data.SetDataAsync(result, new Rallatro.Data.MeasurePointTotalsRecordCollection(),
                    new Rallatro.Core.MeasurePointSetConsumptionOptions() { OverwriteExistingRecords = inputData.OverwriteExisting, PressureType = Rallatro.Data.PressureType.Absolute, ElectricDataKind = Rallatro.Data.ElectricDataKind.Real });
            }
            return new Tuple<int, int>(result.Count, countLinkedCells);
        }

        /// <summary>
        /// Преобразует значения давления в абсолютные из избыточных (+1кгсм2).
        /// По требованию заказчика.
        /// </summary>
        private void ConvertPressure(Rallatro.Data.MeasurePointConsumptionRecordCollection data)
        {
            // The foreach casts each record to the water record type, so a record of another type
            // throws InvalidCastException.
            foreach (Rallatro.Data.MeasurePointConsumptionRecordWater item in data)
            {
                // Null pressures stay null; for example, a P_in of 5.2 becomes 6.2.
                if (item.P_in != null)
                    item.P_in += 1;
                if (item.P_out != null)
                    item.P_out += 1;
            }
        }

    }
}

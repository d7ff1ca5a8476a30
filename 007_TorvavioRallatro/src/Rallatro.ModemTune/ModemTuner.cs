/*
 * Configures a modem either to talk to a metering device or to the dispatcher side, and then
 * checks that the modem can be reached with the new settings. Tuning usually runs on a
 * BackgroundWorker and reports through TuneCompleted; TuneDispatcherModem runs the same steps on
 * the caller's thread instead. Each entry point stores its arguments in fields, and
 * TuneModemInternal and its helpers read those fields in a fixed order: GSM SIM, registration and
 * signal checks, modem tuning, the modem's baud rate and framing, matching local port settings
 * with modem detection, and a final readout of the settings. Cancellation is cooperative: Abort, a
 * refused error dialog or a dismissed PIN dialog sets the worker's flag, and the flag is checked
 * between steps. Dialogs and events are marshalled to the parent control's UI thread, and with no
 * parent they are skipped.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Rallatro.Tools.ModemTune.Scheme;
using System.IO.Ports;


namespace Rallatro.Tools.ModemTune
{
    internal class ModemTuner : IDisposable
    {
        #region Fields
        /// <summary>
        /// The modem being tuned. Each entry point sets it and every step reads it; its Type must
        /// be non-null.
        /// </summary>
        private Modem modem;
        /// <summary>
        /// Selects the mode for every step: true only after RunTuneDeviceModem, false after the
        /// dispatcher entry points.
        /// </summary>
        private Boolean isTuneDeviceModem;
        private DeviceType deviceType;
        /// <summary>
        /// Rings before the modem answers, accepted only from 0 to 20 inclusive; used only in
        /// device mode.
        /// </summary>
        private int ringCount;
        /// <summary>
        /// Device-side port speed, which must be one of ComPort.SupportedBoudRates; in device mode
        /// it becomes both the modem's rate and the local port's rate.
        /// </summary>
        private int deviceBaudRate;

        /// <summary>
        /// Optional adapter; when null, data bits, parity and stop bits come from deviceType
        /// instead.
        /// </summary>
        private AdapterType adapter;

        /// <summary>
        /// Applied only to GSM modems in dispatcher mode; the one-argument RunTuneDispatcherModem
        /// keeps whatever value was stored before.
        /// </summary>
        private GsmProtocolType gsmProtocolType;

        private BackgroundWorker modemTuneWorker;

        /// <summary>
        /// Owner of dialogs and the control used to reach the UI thread; null suppresses the error
        /// dialog, the PIN prompt and both events.
        /// </summary>
        private Control parent;

        /// <summary>
        /// Local serial port; its framing is compared with the target and then rewritten after the
        /// modem has been reconfigured.
        /// </summary>
        private ComPort comPort;
        private CommandSender commandSender;

        #endregion

        /// <summary>
        /// Lets AskContinueTune re-invoke itself through Control.Invoke and return the user's
        /// answer to the worker thread.
        /// </summary>
        private delegate Boolean AskContinueTuneDelegate();

        // ------------------------------------------------------------------
        // События:
        //

        /// <summary>
        /// Событие, возникающее по завершении настройки модема.
        /// </summary>
        internal event TuneCompletedEventHandler TuneCompleted;
        /// <summary>
        /// Делегат метода, осуществляющего обработку события, возникающего по завершении настройки модема.
        /// </summary>
        internal delegate void TuneCompletedEventHandler(Object sender, System.ComponentModel.RunWorkerCompletedEventArgs e);

        /// <summary>
        /// Событие возникает перед изменением скорости порта после настройки модема.
        /// </summary>
        internal event ChangeBaudRatePortParametersEventHandler ChangedBaudRatePortParameters;
        /// <summary>
        /// Делегат метода, осуществляющего обработку события, возникающего перед изменением скорости порта после настройки модема.
        /// </summary>
        internal delegate void ChangeBaudRatePortParametersEventHandler(Object sender, EventArgs e);

        // ------------------------------------------------------------------
        // Конструкторы:
        //

        /// <summary>
        /// Создает экземляр класса <see cref="ModemTuner"/>.
        /// </summary>
        /// <param name="owner">Элемент управления - владелец диалоговых окон.</param>
        /// <param name="comPort">ComPort</param>
        /// <param name="commandSender">CommandSender</param>
        internal ModemTuner(Control owner, ComPort comPort, CommandSender commandSender)
        {
            // owner is not checked, so a null owner is allowed and turns off all UI interaction.
            if (comPort == null) throw new ArgumentNullException("comPort");
            if (commandSender == null) throw new ArgumentNullException("commandSender");

            this.parent = owner;

            this.comPort = comPort;
            this.commandSender = commandSender;

            modemTuneWorker = new BackgroundWorker();
            modemTuneWorker.DoWork += new DoWorkEventHandler(modemTuneWorker_DoWork);
            modemTuneWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(modemTuneWorker_RunWorkerCompleted);
            // CancelAsync in Abort needs this flag; without it CancelAsync throws
            // InvalidOperationException.
            modemTuneWorker.WorkerSupportsCancellation = true;
        }



        /// <summary>
        /// Прерывает настройку модема.
        /// </summary>
        internal void Abort()
        {
            // Only sets the worker's cancellation flag; the sequence stops at its next
            // CancellationPending check, not at once.
            modemTuneWorker.CancelAsync();
        }

        /// <summary>
        /// Настраивает модем на обмен данными с указанных типом прибора учета.
        /// </summary>
        /// <param name="modem">Модем, который необходимо настроить.</param>
        /// <param name="deviceType">Тип прибора учета.</param>
        /// <param name="ringCount">Количество звонков модема перед ответом.</param>
        /// <param name="deviceBaudRate">Скоростью работы порта.</param>
        /// <param name="adapter">Тип адаптера</param>
        internal void RunTuneDeviceModem(
            Modem modem,
            DeviceType deviceType,
            Int32 ringCount,
            Int32 deviceBaudRate,
            AdapterType adapter
        )
        {
            // Null arguments are rejected before any field changes, so a rejected call leaves the
            // previous settings intact.
            if (modem == null)
                throw new NullReferenceException("modem");
            if (modem.Type == null)
                throw new NullReferenceException("modem.Type");
            if (deviceType == null)
                throw new NullReferenceException("deviceType");
            // A rate that is not in ComPort.SupportedBoudRates gives index -1 and is rejected.
            if (Array.IndexOf(ComPort.SupportedBoudRates, deviceBaudRate) < 0)
                throw new ArgumentOutOfRangeException("deviceBaudRate");
            // ringCount 0 and 20 pass; -1 and 21 throw.
            if ((ringCount < 0) || (ringCount > 20))
                throw new ArgumentOutOfRangeException("ringCount");

            this.modem = modem;
            this.deviceType = deviceType;
            this.ringCount = ringCount;
            this.deviceBaudRate = deviceBaudRate;

            this.isTuneDeviceModem = true;

            this.adapter = adapter;

            // BackgroundWorker runs one job at a time, so starting a tune while one is still
            // running throws InvalidOperationException.
            modemTuneWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Настраивает модем на обмен данными с диспетчерским ПО ЛЭРС Учет.
        /// </summary>
        /// <param name="modem">Модем, который необходимо настроить.</param>
        /// <param name="gsmProtocolType">Тип протокола параметров, важно выбирать для GSM-модемов</param>
        internal void RunTuneDispatcherModem(
            Modem modem,
            GsmProtocolType gsmProtocolType
        )
        {
            // Same null checks as the device entry point; no baud rate or ring count applies in
            // dispatcher mode.
            if (modem == null)
                throw new NullReferenceException("modem");
            if (modem.Type == null)
                throw new NullReferenceException("modem.Type");

            this.modem = modem;

            this.gsmProtocolType = gsmProtocolType;

            this.isTuneDeviceModem = false;

            modemTuneWorker.RunWorkerAsync();
        }


        /// <summary>
        /// Like the two-argument overload, but gsmProtocolType stays at whatever an earlier call
        /// stored, or at its default if none did.
        /// </summary>
        internal void RunTuneDispatcherModem(
            Modem modem
        )
        {
            if (modem == null)
                throw new NullReferenceException("modem");
            if (modem.Type == null)
                throw new NullReferenceException("modem.Type");

            this.modem = modem;

            this.isTuneDeviceModem = false;

            modemTuneWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Настраивает модем на обмен данными с диспетчерским ПО ЛЭРС Учет.
        /// </summary>
        /// <param name="modem">Модем, который необходимо настроить.</param>
        /// <param name="gsmProtocolType">Тип протокола параметров, важно указывать для GSM-модемов</param>
        internal void TuneDispatcherModem(
            Modem modem, 
            GsmProtocolType gsmProtocolType
        )
        {
            // Synchronous variant: errors surface as exceptions to the caller instead of through
            // TuneCompleted.
            if (modem == null)
                throw new NullReferenceException("modem");
            if (modem.Type == null)
                throw new NullReferenceException("modem.Type");

            this.modem = modem;

            this.gsmProtocolType = gsmProtocolType;

            this.isTuneDeviceModem = false;

            // Runs the whole sequence on the caller's thread, but still checks the worker's
            // cancellation flag, which Abort sets even when the worker is idle.
            this.TuneModemInternal();
            // A refused error dialog or a dismissed PIN prompt leaves the flag set, and that is
            // turned into a TuneError exception here.
            if (modemTuneWorker.CancellationPending)
                throw new ModemTuneException("Настройка модема прервана из-за ошибки выполнения команды.", ModemAutoTuneResultCode.TuneError);
        }

        /// <summary>
        /// Runs when the worker finishes; e carries the cancellation state or, as e.Error, the
        /// exception that escaped TuneModemInternal.
        /// </summary>
        private void modemTuneWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Without a parent, TuneCompleted is never raised.
            if (parent == null)
                return;

            if (!parent.InvokeRequired)
            {
                if (this.TuneCompleted != null)
                    this.TuneCompleted(sender, e);
            }
            else
            {
                // Re-enters this handler on the UI thread, where InvokeRequired is false and the
                // event is raised.
                RunWorkerCompletedEventHandler handler = modemTuneWorker_RunWorkerCompleted;
                parent.Invoke(handler, sender, e);
            }
        }

        private void modemTuneWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // BackgroundWorker captures any exception thrown here and delivers it as
            // RunWorkerCompletedEventArgs.Error.
            TuneModemInternal();

            // Marks the result as cancelled so subscribers can tell an aborted tune from a
            // finished one.
            if (modemTuneWorker.CancellationPending)
                e.Cancel = true;
        }

        /// <summary>
        /// Shared tuning sequence for both modes; a cancellation check follows each step, and the
        /// order matters because detection relies on the port settings chosen in the step before
        /// it.
        /// </summary>
        private void TuneModemInternal()
        {
            // In dispatcher mode the chosen protocol is set on a GSM modem before any command is
            // sent.
            if ((!isTuneDeviceModem) && (modem.Type.IsGsmModem))
            {
                ((GsmModem)modem).ProtocolType = gsmProtocolType;
            }

            // Если пользователь отменил - выходим
            if (modemTuneWorker.CancellationPending)
                return;

            // Records that the tuning step itself failed, so that the later steps still run and
            // the failure is reported only at the end.
            Boolean customException = false;

            // **********************
            //     Настройка модема
            // **********************
            try
            {
                // Drops stale port data so that replies to the following commands are not mixed
                // with earlier output.
                comPort.ClearBuffer();

                // Получение текущих настроек GSM модема:
                if (modem.Type.IsGsmModem)
                {
                    AppLogger.LogMessage("================================================");
                    AppLogger.LogMessage("   Состояние GSM модема");
                    AppLogger.LogMessage("================================================");

                    // In dispatcher mode, for a modem type with NeedCreg, this can throw
                    // ModemTuneException, which passes the exception filter below unchanged.
                    CheckAndShowGsmModemState((GsmModem)modem);

                    if (modemTuneWorker.CancellationPending)
                        return;
                }

                // Настройка модема
                if (isTuneDeviceModem)
                {
                    AppLogger.LogMessage("================================================");
                    AppLogger.LogMessage(String.Format("   Настройка модема {0} на прибор {1}...", modem.Title, deviceType.Title));
                    AppLogger.LogMessage("================================================");
                }
                else
                {
                    AppLogger.LogMessage("================================================");
                    AppLogger.LogMessage(String.Format("   Настройка диспетчерского модема {0}...", modem.Title));
                    AppLogger.LogMessage("================================================");
                }

                try
                {
                    if (isTuneDeviceModem)
                    {
                        // HandleTuneError is the callback for command errors; when it returns
                        // false it has also cancelled this sequence.
                        modem.TuneDeviceModem(deviceType, ringCount, HandleTuneError);
                    }
                    else
                    {
                        modem.TuneDispatcherModem(HandleTuneError);
                    }
                }
                catch (ModemTuneException exc)
                {
                    // The tuning error is logged and deferred instead of stopping here, so the
                    // port settings, the detection and the settings readout still run.
                    AppLogger.LogError(exc.Message);
                    customException = true;
                }

                if (modemTuneWorker.CancellationPending)
                    return;

                // Изменение скорости порта и его параметров
                ChangeBaudRateAndPortParameters(modem);

                if (modemTuneWorker.CancellationPending)
                    return;

                // Запуск имитации подключения
                RunImitationConnect(modem);

                if (modemTuneWorker.CancellationPending)
                    return;

                AppLogger.LogMessage("================================================");
                AppLogger.LogMessage("Получение текущих настроек модема...");
                AppLogger.LogMessage("================================================");

                // Reached only when nothing cancelled the tune.
                modem.ShowCurrentSettings();
            }
            catch (Exception e) when (!(e is ModemTuneException))
            {
                // Any exception that is not a ModemTuneException is logged with its own text and
                // replaced by a generic TuneError; a ModemTuneException from the GSM check or from
                // detection keeps its own message and code.
                AppLogger.LogError(e.Message);
                throw new ModemTuneException(
                    "Не удалось настроить модем.\r\n\r\nПодробную информацию смотрите в протоколе настройки.",
                    ModemAutoTuneResultCode.TuneError
                );
            }
            finally
            {
                // Runs on every exit from the try, including the cancellation returns and thrown
                // exceptions, but not on the early return before the try.
                this.OnChangeBaudRatePortParameters();
            }

            // Reached only when nothing else left the try. Example: tuning threw
            // ModemTuneException but detection succeeded, so the run ends here with TuneError.
            if (customException)
                throw new ModemTuneException(
                        "Настройка модема завершена с ошибкой. Подробное описание ошибки приведено выше в протоколе.",
                        ModemAutoTuneResultCode.TuneError
                       );

            AppLogger.LogMessage("Настройка модема успешно завершена.");
        }

        /// <summary>
        /// Checks the SIM, then network registration, then signal level, stopping early on
        /// cancellation or on a non-fatal failure.
        /// </summary>
        private void CheckAndShowGsmModemState(GsmModem modem)
        {
            // SIM and registration failures are fatal only for a dispatcher tune of a modem type
            // with NeedCreg; otherwise they are logged and the remaining GSM checks are skipped.
            var needCheckRegistration = (!isTuneDeviceModem) && (((GsmModem)modem).Type.NeedCreg);

            // Проверяем состояние SIM-карты, если не готова, дадим несколько попыток ввести пин-код:
            AppLogger.LogMessage("Проверяем состояние SIM-карты для GSM модема...");

            try
            {
                // false means the SIM needs a PIN. ResetPinCode then prompts for it, and
                // dismissing that prompt sets the cancellation flag checked below.
                if (!modem.CheckSimCard())
                {
                    AppLogger.LogMessage("SIM-карта обнаружена, для дальнейшей работы необходимо ввести PIN-код.");
                    this.ResetPinCode(modem);
                }
                AppLogger.LogMessage("SIM-карта обнаружена, модем готов к работе.");
            }
            catch (ModemTuneException e)
            {
                // Example: a device tune with no SIM only logs and returns, while a dispatcher
                // NeedCreg tune stops with the extended message and the original result code.
                if (needCheckRegistration)
                {
                    throw new ModemTuneException(e.Message
                            + " Для настройки требуется вставить SIM-карту и ввести PIN-код. Устраните проблему и запустите настройку повторно.",
                        e.ResultCode
                    );
                }
                else
                {
                    AppLogger.LogMessage(e.Message);
                    return;
                }
            }

            // Если пользователь отменил - выходим
            if (modemTuneWorker.CancellationPending)
                return;

            AppLogger.LogMessage("Проверяем статус регистрации в сети оператора...");
            // Device tunes go on without registration; a dispatcher NeedCreg tune fails with
            // ModemIsNotRegisteredInTheNetwork.
            if (!modem.CheckNetworkRegistration())
            {
                if (needCheckRegistration)
                {
                    throw new ModemTuneException(
                        "Модем не зарегестрирован в сети. Для настройки диспетчерского модема необходима регистрация в сети оператора.",
                        ModemAutoTuneResultCode.ModemIsNotRegisteredInTheNetwork
                    );
                }
                else
                {
                    AppLogger.LogMessage("Модем не зарегестрирован в сети.");
                    return;
                }
            }
            else
            {
                AppLogger.LogMessage("Модем зарегестрирован в сети.");
            }


            // Если пользователь отменил - выходим
            if (modemTuneWorker.CancellationPending)
                return;

            AppLogger.LogMessage("Проверяем уровень сигнала для GSM модема...");
            // The result of the signal check is not examined here.
            modem.CheckSignalLevel();
        }

        /// <summary>
        /// Обрабатывает ошибку настройки модема, возникшую в потоке настройки.
        /// </summary>
        /// <returns><c>True</c> - продолжить настройку, <c>False</c> - прервать.</returns>
        private Boolean HandleTuneError()
        {
            // With no parent, AskContinueTune returns false, so every command error then aborts
            // the tune.
            if (!AskContinueTune())
            {
                Abort();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Вывод диалога для запрашивания у пользователя необходимости продолжения настройки модема.
        /// </summary>
        protected Boolean AskContinueTune()
        {
            // With no owner there is nobody to ask, so the answer is "stop".
            if (parent == null)
                return false;

            if (!parent.InvokeRequired)
            {
                if (
                    MessageBox.Show(
                        parent,
                        "Произошла ошибка выполнения команды.\r\n\r\nПродолжить настройку модема?",
                        "Настройка модема",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Error
                    ) == System.Windows.Forms.DialogResult.Yes)
                {
                    return true;
                }
                return false;
            }
            else
            {
                // From the worker thread the dialog is shown through Invoke, which blocks until
                // the user answers and then returns the boolean.
                AskContinueTuneDelegate returnVal = AskContinueTune;
                return (Boolean)parent.Invoke(returnVal);
            }
        }

        # region Создание формы с вводом пин-кода

        /// <summary>
        /// Asks for a PIN on the UI thread and writes it to the modem; dismissing the dialog aborts
        /// the tune.
        /// </summary>
        private void ResetPinCode(GsmModem modem)
        {
            // Without a parent no prompt appears and tuning continues without a PIN.
            if (parent == null)
                return;

            if (parent.InvokeRequired)
            {
                object[] args = {modem};

                // Re-invokes itself on the UI thread and waits for the dialog to close.
                parent.Invoke(new ResetPinCodeInvoker(ResetPinCode), args);
                return;
            }
            
            
            AppLogger.LogMessage("Ввод PIN-кода пользователем...");
            EnterPinCodeForm enterPinCodeFormm = new EnterPinCodeForm();
            enterPinCodeFormm.ShowDialog(parent);

            if (enterPinCodeFormm.EnterPinCode)
            {
                // Only a PIN of exactly four characters is accepted. Any other length throws a
                // plain Exception, which the ModemTuneException handler in
                // CheckAndShowGsmModemState does not catch.
                if (enterPinCodeFormm.PinCode.Length != 4)
                {
                    throw new Exception("PIN-код не корректен: " + enterPinCodeFormm.PinCode);
                }

                // Установленный ПИН - код у GSM-модема может отличаться от того,
                // что пользователь хочет ввести. В таких случаях нужно в настройках модема
                // изменить ПИН-код на нужный:

                AppLogger.LogMessage("Сбрасываем PIN-код...");
                try
                {
                    modem.ResetPinCode(enterPinCodeFormm.PinCode);
                }
                catch
                {
                    // Any failure of the modem's PIN change, whatever its type, becomes a
                    // ModemTuneException with TuneError.
                    throw new ModemTuneException("PIN-код не верный.", ModemAutoTuneResultCode.TuneError);
                }
            }
            else
            {
                // Closing the dialog without entering a PIN cancels the whole tune.
                Abort();
                return;
            }

        }

        /// <summary>
        /// Signature used to marshal ResetPinCode through Control.Invoke.
        /// </summary>
        private delegate void ResetPinCodeInvoker(GsmModem modem);

        # endregion

        /// <summary>
        /// Выполняет имитацию подключения к прибору учета.
        /// </summary>
        private void RunImitationConnect(Modem modem)
        {
            if (isTuneDeviceModem)
            {
                AppLogger.LogMessage("================================================");
                AppLogger.LogMessage("   Запуск имитации подключения модема к прибору учета...");
                AppLogger.LogMessage("================================================");

                modem.LoadUserProfileSettings();

                // Sets the local port to the same rate and framing that
                // ChangeBaudRateAndPortParameters sent to the modem, so the modem can be reached
                // with its new settings.
                comPort.BaudRate = deviceBaudRate;

                // Если не задан адаптер - используем настройки прибора
                comPort.DataBits = adapter == null ? deviceType.DataBits : adapter.DataBits;
                comPort.Parity = adapter == null ? deviceType.Parity : adapter.Parity;
                comPort.StopBits = adapter == null ? deviceType.StopBits : adapter.StopBits;
            }
            else
            {
                AppLogger.LogMessage("================================================");
                AppLogger.LogMessage("   Запуск имитации подключения модема к ЛЭРС УЧЕТ...");
                AppLogger.LogMessage("================================================");

                modem.LoadUserProfileSettings();

                // The dispatcher side uses fixed settings of 9600 baud, 8 data bits, no parity and
                // one stop bit, the same as ChangeBaudRateAndPortParameters.
                comPort.BaudRate = 9600;
                comPort.DataBits = 8;
                comPort.Parity = Parity.None;
                comPort.StopBits = StopBits.One;
            }
            // Logs the values actually applied to comPort.
            AppLogger.LogMessage(String.Format("Настройки порта: скорость \"{0}\", бит данных: \"{1}\", четность: \"{2}\", стоповых бит: \"{3}\".", 
                comPort.BaudRate, comPort.DataBits, ComPortUtils.GetDescriptionForParity(comPort.Parity), ComPortUtils.GetDescriptionForStopBits(comPort.StopBits)
            ));

            // If detection with the new settings fails, the tune ends with ModemIsNotDetected,
            // which passes the filter in TuneModemInternal unchanged.
            if (!modem.Detect())
            {
                throw new ModemTuneException(
                    "Не удалось обнаружить модем.",
                    ModemAutoTuneResultCode.ModemIsNotDetected
                );
            }

            AppLogger.LogMessage("Подключение к модему установлено.");
        }

        /// <summary>
        /// Изменяет скорость порта и его параметры после настройки модема.
        /// </summary>
        private void ChangeBaudRateAndPortParameters(Modem modem)
        {
            if (isTuneDeviceModem)
            {
                AppLogger.LogMessage("================================================");
                AppLogger.LogMessage("   Настройка параметров порта для прибора учета...");
                AppLogger.LogMessage("================================================");
            }
            else
            {
                AppLogger.LogMessage("================================================");
                AppLogger.LogMessage("   Настройка параметров порта для работы с ЛЭРС УЧЕТ...");
                AppLogger.LogMessage("================================================");
            }


            // Target settings, filled in below from the mode: the device or adapter values, or
            // fixed 8N1 at 9600 for the dispatcher.
            int useBaudRate = 0;
            int dataBits = 0;
            Parity parity = Parity.None;
            StopBits stopBits = StopBits.One;

            if (isTuneDeviceModem)
            {
                useBaudRate = deviceBaudRate;

                // Если не задан адаптер - используем настройки прибора:
                dataBits = adapter == null ? deviceType.DataBits : adapter.DataBits;
                parity = adapter == null ? deviceType.Parity : adapter.Parity;
                stopBits = adapter == null ? deviceType.StopBits : adapter.StopBits;
            }
            else
            {
                useBaudRate = 9600;
                dataBits = 8;
                parity = Parity.None;
                stopBits = StopBits.One;
            }

            AppLogger.LogMessage(String.Format("Установка скорости порта \"{0}\"...", useBaudRate));
            // The baud rate is always sent. Data bits, parity and stop bits are sent only when
            // they differ from the local port and the modem supports changing them.
            modem.SetBaudRate(useBaudRate);

            // Runs before RunImitationConnect rewrites comPort, so the comparison uses the port
            // settings the tune was done with.
            if (CheckNeedChangePortParameters(parity, dataBits, stopBits))
            {
                if (modem.CheckSupportChangePortParameters(parity, dataBits, stopBits))
                {
                    AppLogger.LogMessage(String.Format("Установка параметров порта: бит данных \"{0}\", четность \"{1}\", стоповые биты \"{2}\" для прибора учета...", 
                        dataBits,
                        ComPortUtils.GetDescriptionForParity(parity), ComPortUtils.GetDescriptionForStopBits(stopBits)
                    ));
                    modem.SetPortParameters(parity, dataBits, stopBits);
                }
                else
                {
                    AppLogger.LogMessage("Установка параметров порта не поддерживается.");
                }

            }
            else
            {
                AppLogger.LogMessage("Установка параметров порта не требуется.");
            }
        }


        /// <summary>
        /// Возвращает значение, указывающие, нужно ли менять параметры порта.
        /// </summary>
        /// <param name="parity">Четность.</param>
        /// <param name="dataBits">Бит данных.</param>
        /// <param name="stopBits">Стоп биты.</param>
        private Boolean CheckNeedChangePortParameters(Parity parity, int dataBits, StopBits stopBits)
        {
            // In device mode the local port is compared with the requested framing. Example: a
            // port at 8N1 and a device that needs even parity gives true.
            if (isTuneDeviceModem)
            {
                if (comPort.Parity != parity || comPort.DataBits != dataBits || comPort.StopBits != stopBits)
                    return true;
            }
            else
            {
                // In dispatcher mode the target is fixed at 8N1, so the arguments are not
                // consulted.
                if (comPort.Parity != Parity.None || comPort.DataBits != 8 || comPort.StopBits != StopBits.One)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Called from the finally block in TuneModemInternal and marshalled to the UI thread;
        /// sender is always null, and nothing is raised without a parent.
        /// </summary>
        private void OnChangeBaudRatePortParameters()
        {
            if (parent == null)
                return;

            if (!parent.InvokeRequired)
            {
                if (this.ChangedBaudRatePortParameters != null)
                    this.ChangedBaudRatePortParameters(null, EventArgs.Empty);
            }
            else
            {
                MethodInvoker handler = OnChangeBaudRatePortParameters;
                parent.Invoke(handler);
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Освобождает ресурсы, занимаемые объектом <see cref="ModemTuner"/>.
        /// </summary>
        public void Dispose()
        {
            // The null check makes repeated Dispose calls harmless.
            if (modemTuneWorker != null)
            {
                modemTuneWorker.Dispose();
                modemTuneWorker = null;
            }
        }

        #endregion
    }
}

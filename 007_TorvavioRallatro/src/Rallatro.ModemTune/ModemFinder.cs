/*
 * Looks for a modem on a COM port, either synchronously through Find or on a BackgroundWorker
 * through RunFind, which reports back through FindCompleted on the owner control's thread. Both
 * paths store the port name and search mode in fields and run FindInternal. FindInternal opens the
 * port, detects the modem with a ModemManager, picks the GSM or dialup class, then identifies the
 * modem and shows its settings. Detection either probes one given port setting or walks all
 * supported combinations, checking for cancellation between attempts. A successful detection
 * raises ChangedBaudRatePortParameters before identification begins.
 */
using System;
using System.ComponentModel;
using System.IO.Ports;
using System.Windows.Forms;

namespace Rallatro.Tools.ModemTune
{
	/// <summary> Выполняет поиск модема на указанном COM порту.
	/// Класс с интерфейсом для многопоточной работы.
	/// </summary>
	internal class ModemFinder
	{
		/// <summary> Возникает когда метод Find завершил работу. </summary>
		public event FindCompletedEventHandler FindCompleted;
		/// <summary> Произошло изменение параметров порта (скорость). </summary>
		internal event ChangeBaudRatePortParametersEventHandler ChangedBaudRatePortParameters;

		/// <summary> Имя порта для поиска модема. </summary>
		private string portName;
		/// <summary> Признак автоопределения модема. </summary>
		private bool autoSearchModem;
		/// <summary> Параметры порта. </summary>
		private int baudRate;
		/// <summary> Параметры порта. </summary>
		private Parity parity;
		/// <summary> Параметры порта. </summary>
		private int dataBits;
		/// <summary> Параметры порта. </summary>
		private StopBits stopBits;
		/// <summary>
		/// Created once in the constructor. RunWorkerAsync throws InvalidOperationException while a
		/// search is still running, so only one background search can run at a time.
		/// </summary>
		private BackgroundWorker modemFindWorker;
		/// <summary>
		/// Owner control that both events are marshalled onto; when it is null, neither event is
		/// raised.
		/// </summary>
		private Control parent;
		private ComPort comPort;
		private CommandSender commandSender;

		/// <summary> Конструктор класса </summary>
		public ModemFinder(Control owner, ComPort comPort, CommandSender commandSender)
		{
			if (comPort == null)
			{
				throw new ArgumentNullException("comPort");
			}
			if (commandSender == null)
			{
				throw new ArgumentNullException("commandSender");
			}

			parent = owner;
			this.comPort = comPort;
			this.commandSender = commandSender;

			modemFindWorker = new BackgroundWorker();
			modemFindWorker.DoWork += new DoWorkEventHandler(modemFindWorker_DoWork);
			modemFindWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(modemFindWorker_RunWorkerCompleted);
			modemFindWorker.WorkerSupportsCancellation = true;
		}

		/// <summary> Производит поиск модема в отдельном потоке </summary>
		/// <param name="portName"> Имя порта для поиска модема </param>
		internal void RunFind(string portName)
		{
			if (String.IsNullOrEmpty(portName))
			{
				throw new NullReferenceException("portName");
			}

			this.portName = portName;
			autoSearchModem = true;
			// The fields set here are read on the worker thread by FindInternal.
			modemFindWorker.RunWorkerAsync();
		}

		/// <summary> Производит поиск модема в текущем потоке </summary>
		/// <param name="portName"> Имя порта для поиска модема </param>
		internal Modem Find(string portName)
		{
			if (String.IsNullOrEmpty(portName))
			{
				throw new NullReferenceException("portName");
			}

			this.portName = portName;
			autoSearchModem = true;
			// Runs on the calling thread and returns the modem directly; exceptions reach the
			// caller unchanged.
			return FindInternal();
		}

		/// <summary> Производит поиск модема в отдельном потоке </summary>
		internal void RunFind(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
		{
			if (String.IsNullOrEmpty(portName))
			{
				throw new NullReferenceException("portName");
			}

			// Each value must appear in the supported lists, and StopBits.None is refused; parity
			// is not checked.
			if (Array.IndexOf(ComPort.SupportedBoudRates, baudRate) < 0)
			{
				throw new ArgumentOutOfRangeException("baudRate");
			}
			if (Array.IndexOf(ComPort.SupportedDataBits, dataBits) < 0)
			{
				throw new ArgumentOutOfRangeException("dataBits");
			}
			if (stopBits == StopBits.None)
			{
				throw new ArgumentOutOfRangeException("stopBits");
			}

			this.portName = portName;
			autoSearchModem = false;
			this.baudRate = baudRate;
			this.parity = parity;
			this.dataBits = dataBits;
			this.stopBits = stopBits;
			modemFindWorker.RunWorkerAsync();
		}

		/// <summary> Прерывет поиск модема </summary>
		internal void Abort()
		{
			// Only requests cancellation. The search stops at its next CancellationPending check,
			// never in the middle of a command.
			modemFindWorker.CancelAsync();
		}

		private void modemFindWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (parent == null)
			{
				return;
			}

			// Called off the owner's thread, the method re-enters itself through Invoke, so
			// FindCompleted handlers run on the owner's thread.
			if (parent.InvokeRequired)
			{
				RunWorkerCompletedEventHandler d = new RunWorkerCompletedEventHandler(modemFindWorker_RunWorkerCompleted);
				parent.Invoke(d, new object[] { sender, e });
			}
			else
			{
				if (FindCompleted != null)
				{
					FindCompleted(sender, e);
				}
			}
		}

		private void modemFindWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			// The found modem becomes e.Result, and an exception from FindInternal reaches the
			// completed handler as e.Error. If cancellation is pending, e.Cancel is set, and
			// reading Result in the handler then throws.
			e.Result = FindInternal();

			if (modemFindWorker.CancellationPending)
			{
				e.Cancel = true;
			}
		}

		/// <summary> Выполняет поиск модема. </summary>
		///  <returns> экземпляр класса модема </returns>
		/// <exception cref="ModemTuneException"> Произошла ошибка во время поиска модема. </exception>
		private Modem FindInternal()
		{
			AppLogger.LogMessage("================================================");
			AppLogger.LogMessage(String.Format("   Поиск модема на порту {0}...", portName));
			AppLogger.LogMessage("================================================");

			try
			{
				// Each search rebinds and reopens the port; a port that is still closed afterwards
				// is reported as FindError.
				comPort.Change(portName);
				comPort.Open();

				if (!comPort.IsOpen)
				{
					throw new ModemTuneException(String.Format("Порт \"{0}\" закрыт.", portName), ModemAutoTuneResultCode.FindError);
				}
				if (modemFindWorker.CancellationPending)
				{
					return null;
				}

				// A new manager is created for each search and shares this finder's port and
				// sender.
				ModemManager modemManager = new ModemManager(comPort, commandSender);

				DetectModem(modemManager);

				if (modemFindWorker.CancellationPending)
				{
					return null;
				}

				// GetModem chooses GSM when AT+CSQ=? answers OK and dialup otherwise.
				Modem modem = modemManager.GetModem();

				AppLogger.LogMessage("================================================");
				AppLogger.LogMessage("   Идентификация модема...");
				AppLogger.LogMessage("================================================");
				modem.RefreshInfo();

				AppLogger.LogMessage("================================================");
				AppLogger.LogMessage("   Получение текущих настроек модема...");
				AppLogger.LogMessage("================================================");
				modem.ShowCurrentSettings();

				return modem;
			}
			catch (System.IO.IOException e)
			{
				// I/O, invalid-operation and access errors all become ModemTuneException with
				// FindError; an access error is reported as the port being held by another
				// application.
				throw new ModemTuneException(e.Message, ModemAutoTuneResultCode.FindError);
			}
			catch (InvalidOperationException e)
			{
				throw new ModemTuneException(e.Message, ModemAutoTuneResultCode.FindError);
			}
			catch (UnauthorizedAccessException)
			{
				throw new ModemTuneException(String.Format("Порт {0} занят другим приложением.", portName), ModemAutoTuneResultCode.FindError);
			}
		}

		private void DetectModem(ModemManager modemManager)
		{
			bool detected = false;
			if (autoSearchModem)
			{
				AppLogger.LogMessage("Используется автоопределение параметров порта");
				detected = AutoDetectModem(modemManager);
			}
			else
			{
				// Fixed mode applies the single setting passed to RunFind and probes it once.
				comPort.BaudRate = baudRate;
				comPort.Parity = parity;
				comPort.DataBits = dataBits;
				comPort.StopBits = stopBits;
				AppLogger.LogMessage(String.Format("Пробуем настройки порта: скорость \"{0}\", бит данных: \"{1}\", четность: \"{2}\", стоповых бит: \"{3}\".",
					comPort.BaudRate, comPort.DataBits, ComPortUtils.GetDescriptionForParity(comPort.Parity), ComPortUtils.GetDescriptionForStopBits(comPort.StopBits)));
				detected = modemManager.DetectModem();
			}

			// After cancellation, neither the event nor the not-detected exception is raised, and
			// FindInternal then returns null.
			if (modemFindWorker.CancellationPending)
			{
				return;
			}

			if (detected)
			{
				OnChangeBaudRatePortParameters();
			}
			else
			{
				throw new ModemTuneException("Не удалось найти модем на порту.", ModemAutoTuneResultCode.ModemIsNotDetected);
			}

			AppLogger.LogMessage("Модем обнаружен.");
		}

		private bool AutoDetectModem(ModemManager modemManager)
		{
			// Stop bits form the outermost loop, then data bits, parity and, innermost, speed, so
			// every speed is tried for one framing before the next; StopBits.None is skipped. The
			// first combination that answers stays set on the port.
			foreach (StopBits stopBitsCurrent in ComPort.SupportedStopBits)
			{
				if (stopBitsCurrent != StopBits.None)
				{
					comPort.StopBits = stopBitsCurrent;
				}
				else
				{
					continue;
				}
				foreach (int dataBitsCurrent in ComPort.SupportedDataBits)
				{
					comPort.DataBits = dataBitsCurrent;
					foreach (Parity parityCurrent in ComPort.SupportedParity)
					{
						comPort.Parity = parityCurrent;
						foreach (int baudRateCurrent in ComPort.SupportedBoudRates)
						{
							comPort.BaudRate = baudRateCurrent;
							AppLogger.LogMessage(String.Format("Пробуем настройки порта: скорость \"{0}\", бит данных: \"{1}\", четность: \"{2}\", стоповых бит: \"{3}\".",
								comPort.BaudRate, comPort.DataBits, ComPortUtils.GetDescriptionForParity(comPort.Parity), ComPortUtils.GetDescriptionForStopBits(comPort.StopBits)));
							if (modemManager.DetectModem())
							{
								return true;
							}
							else
							{
								AppLogger.LogMessage("Модем не обнаружен");
							}
							// Выполняется при отмене операции
							if (modemFindWorker.CancellationPending)
							{
								// Cancellation breaks out of each loop level in turn, and the
								// method returns false.
								break;
							}
						}
						if (modemFindWorker.CancellationPending)
						{
							break;
						}
					}
					if (modemFindWorker.CancellationPending)
					{
						break;
					}
				}
				if (modemFindWorker.CancellationPending)
				{
					break;
				}
			}
			return false;
		}

		private void OnChangeBaudRatePortParameters()
		{
			if (parent == null)
			{
				return;
			}

			if (parent.InvokeRequired)
			{
				// Invoke blocks the worker until the handler returns on the owner's thread; the
				// event is raised with a null sender.
				parent.Invoke(new MethodInvoker(OnChangeBaudRatePortParameters));
			}
			else
			{
				if (ChangedBaudRatePortParameters != null)
				{
					ChangedBaudRatePortParameters(null, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Releases the worker and clears the field. Every search path reads that field, so the
		/// finder cannot search again afterwards.
		/// </summary>
		public void Dispose()
		{
			if (modemFindWorker != null)
			{
				modemFindWorker.Dispose();
				modemFindWorker = null;
			}
		}

		#region Делегаты

		internal delegate void FindCompletedEventHandler(object sender, RunWorkerCompletedEventArgs e);
		internal delegate void ChangeBaudRatePortParametersEventHandler(object sender, EventArgs e);

		#endregion
	}
}

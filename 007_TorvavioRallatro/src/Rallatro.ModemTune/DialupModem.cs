/*
 * Drives a modem on a telephone line through the base Modem's port, command sender and type
 * description. Changes to framing and speed are applied to the local port only, then confirmed by
 * re-detecting the modem, and a ModemTuneException is thrown when it no longer answers. Tuning
 * builds a Hayes command list and sends it item by item with the type's terminator. After each
 * failed command, the caller's error handler decides whether to continue.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using Rallatro.Tools.ModemTune.Scheme;

namespace Rallatro.Tools.ModemTune
{
	/// <summary> Класс описания модема для телефонной линии </summary>
	internal class DialupModem : Modem
	{
		/// <summary>
		/// Конструктор класса
		/// </summary>
		public DialupModem(ModemType modemType, ComPort comPort, CommandSender commandSender) : base(modemType, comPort, commandSender)
		{
		}

		#region Методы

		/// <summary> Проверяет могут ли быть заданы данные параметры порта. </summary>
		public override bool CheckSupportChangePortParameters(Parity parity, int dataBits, StopBits stopBits)
		{
			// No check is made, so any parity, data bits and stop bits pass; SetPortParameters
			// below applies them to the local port without sending anything to the modem.
			return true;
		}

		/// <summary> Обновляет информацию о модеме. </summary>
		public override void RefreshInfo()
		{
			// Only the commands are sent here. The object stored in info at the end is this new
			// instance with its initial values.
			ModemInfo modemInfo = new ModemInfo();

			string[] commands = GetModemInfoCommands();
			foreach (string command in commands)
			{
				try
				{
					commandSender.SendCommand(command);
				}
				catch (ExecuteCommandException ex)
				{
					// A failed command is only logged, so one missing answer does not stop the
					// remaining queries.
					AppLogger.LogError(ex.Message);
				}
			}

			this.info = modemInfo;
		}

		/// <summary> Устанавливает новые настройки порта модема </summary>
		public override void SetPortParameters(Parity parity, int dataBits, StopBits stopBits)
		{
			comPort.Parity = parity;
			comPort.DataBits = dataBits;
			comPort.StopBits = stopBits;

			AppLogger.LogMessage("Параметры порта модема изменены.");
			AppLogger.LogMessage("Переподключаемся с новыми параметрами порта...");

			// Detect re-probes the modem at the new framing. If it fails, the port keeps the new
			// settings and the exception carries ModemIsNotDetectedAfterChangePortParameters.
			if (Detect())
			{
				AppLogger.LogMessage("Подключение к модему установлено.");
			}
			else
			{
				throw new ModemTuneException("Не удалось подключиться к модему с новыми параметрами порта.",
					ModemAutoTuneResultCode.ModemIsNotDetectedAfterChangePortParameters);
			}
		}

		/// <summary> Устанавливает скорость порта модма </summary>
		public override void SetBaudRate(int baudRate)
		{
			comPort.BaudRate = baudRate;

			AppLogger.LogMessage("Скорость порта модема изменена.");
			AppLogger.LogMessage("Переподключаемся с новой скоростью порта...");

			// A speed failure is reported with the same result code as a framing failure.
			if (Detect())
			{
				AppLogger.LogMessage("Подключеие к модему установлено.");
			}
			else
			{
				throw new ModemTuneException("Не удалось подключиться к модему с новой скоростью порта.",
					ModemAutoTuneResultCode.ModemIsNotDetectedAfterChangePortParameters);
			}
		}

		/// <summary> Производит настройку модема устройства </summary>
		public override void TuneDeviceModem(DeviceType deviceType, int ringCount, TuneErrorEventHandler errorHandler)
		{
			string[] commands = GetCommandsForDeviceModem(deviceType, ringCount);
			bool error = false;

			foreach (string command in commands)
			{
				try
				{
					// Commands go out with the type's terminator, so Type must be set before
					// tuning.
					commandSender.SendCommand(command, Type.CommandTerminator);
				}
				catch (ExecuteCommandException ex)
				{
					AppLogger.LogError(ex.Message);
					error = true;
					if (errorHandler != null)
					{
						// A handler returning false ends tuning at once without an exception, even
						// though an error was seen. A handler returning true moves on to the next
						// command.
						if (errorHandler() == false)
						{
							return;
						}
					}
				}
			}

			// Without a handler, or when it always answers true, every command is attempted and
			// all failures are reported once here as TuneError.
			if (error)
			{
				throw new ModemTuneException("Обнаружены ошибки во время настройки модема.", ModemAutoTuneResultCode.TuneError);
			}
		}

		/// <summary> Производит настройку модемоа диспетчера </summary>
		public override void TuneDispatcherModem(TuneErrorEventHandler errorHandler)
		{
			string[] commands = GetCommandsForDispatcherModem();
			bool error = false;

			foreach (string command in commands)
			{
				try
				{
					commandSender.SendCommand(command, Type.CommandTerminator);
				}
				catch (ExecuteCommandException ex)
				{
					AppLogger.LogError(ex.Message);
					error = true;
					if (errorHandler != null)
					{
						if (errorHandler() == false)
						{
							return;
						}
					}
				}
			}

			if (error)
			{
				throw new ModemTuneException("Обнаружены ошибки во время настройки модема.", ModemAutoTuneResultCode.TuneError);
			}
		}

		/// <summary> Возвращает набор комманд для настройки модема диспетчера </summary>
		private string[] GetCommandsForDispatcherModem()
		{
			if (Type == null)
			{
				throw new NullReferenceException("modemType");
			}

			List<string> commandsCollection = new List<string>();
			// Factory defaults (AT&F) come first so they cannot overwrite later settings. Then
			// come result codes on (ATQ0), verbal results (ATV1), hang-up on DTR drop (AT&D2) and
			// DCD following the carrier (AT&C1).
			commandsCollection.Add(@"AT&F");
			commandsCollection.Add(@"ATQ0");
			commandsCollection.Add(@"ATV1");
			commandsCollection.Add(@"AT&D2");
			commandsCollection.Add(@"AT&C1");

			if (!String.IsNullOrEmpty(Type.DispatcherInitString))
			{
				// The init string may hold several commands joined by the terminator. For example,
				// with a terminator of \r, "ATX4\rATM0\r" adds ATX4 and ATM0, and the empty tail
				// is dropped.
				commandsCollection.AddRange(Type.DispatcherInitString.Split(new string[] { Type.CommandTerminator }, StringSplitOptions.RemoveEmptyEntries));
			}

			// Auto-answer is switched off (ATS0=0), and echo is switched off only where the type
			// supports ATE.
			commandsCollection.Add(@"ATS0=0");
			if (type.ATESupported)
			{
				commandsCollection.Add(@"ATE0");
			}

			// AT&W is sent last so the stored profile includes every setting before it.
			commandsCollection.Add(@"AT&W");

			return commandsCollection.ToArray();
		}

        /// <summary> Позвращает список команд для определения параметров модема </summary>
        private string[] GetModemInfoCommands()
        {
            // Basic identification queries; the GSM class extends this list with its own.
            return new string[]
            {
                @"ATI",
                @"ATI1",
                @"ATI3"
            };
        }
		#endregion
	}
}

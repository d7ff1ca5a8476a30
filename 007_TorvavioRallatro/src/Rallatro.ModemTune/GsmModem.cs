/*
 * Drives a GSM modem over the base Modem's port and command sender, taking the terminator, ICF
 * formats, extra commands and quirks from the type description. Framing and speed changes are sent
 * to the modem with AT+ICF or AT+IPR; the local port is then switched to match, the modem is
 * re-detected, and only after that does AT&W store the setting. Tuning goes through Tune, which
 * resets to factory defaults, handles autobauding, framing reset and echo, and then sends the
 * command list under the error-handler rules. Further checks query SIM state, registration and
 * signal level, and turn the replies into results, log messages or ModemTuneException codes.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Text.RegularExpressions;
using Rallatro.Tools.ModemTune.Scheme;

namespace Rallatro.Tools.ModemTune
{
	/// <summary> Класс описания GSM модема </summary>
	internal class GsmModem : Modem
	{
		/// <summary>
		/// Selects the protocol command that GetCommandsForDispatcherModem inserts after AT&amp;D2;
		/// it must be set before TuneDispatcherModem.
		/// </summary>
		public GsmProtocolType ProtocolType;

		/// <summary> Конструктор класса </summary>
		public GsmModem(ModemType modemType, ComPort comPort, CommandSender commandSender) : base(modemType, comPort, commandSender)
		{
		}

		#region Методы

		/// <summary> Проверяет могут ли быть заданы данные параметры порта. </summary>
		public override bool CheckSupportChangePortParameters(Parity parity, int dataBits, StopBits stopBits)
		{
			// The type must accept AT+ICF and list the format for these bits. For any parity other
			// than None, that parity must be listed too; for example, 8 data bits, Even parity and
			// one stop bit needs both the format and Parity.Even.
			if (type.IcfSupported && Array.IndexOf(type.SupportedIcfFormat, IcfCommand.GetFormat(parity, dataBits, stopBits)) >= 0)
			{
				if (parity == Parity.None || Array.IndexOf(type.SupportedParity, parity) >= 0)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary> Устанавливает новые настройки порта модема </summary>
		public override void SetPortParameters(Parity parity, int dataBits, StopBits stopBits)
		{
			// Only 7 or 8 data bits and one or two stop bits are accepted; anything else fails
			// before a command is sent.
			if (dataBits != 7 && dataBits != 8)
			{
				throw new ArgumentOutOfRangeException("Не поддерживаемое значение бит данных: " + dataBits);
			}
			if (stopBits != StopBits.One && stopBits != StopBits.Two)
			{
				throw new ArgumentOutOfRangeException("Не поддерживаемое значение стоповых бит: " + stopBits);
			}

			string[] commands = GetCommandsForSetPortParameters(parity, dataBits, stopBits);
			foreach (string command in commands)
			{
				// The list runs in order, ICF first and AT&W second, so AT&W is sent at the new
				// framing after the reconnect.
				commandSender.SendCommand(command, type.CommandTerminator);
				// Выполняем если модем поддерживает команду AT+ICF.
				// Этой командой меняем скорость порта.
				if (command.Contains("AT+ICF="))
				{
					AppLogger.LogMessage("Параметры порта модема изменены.");
					AppLogger.LogMessage("Переподключаемся с новыми параметрами порта...");

					// Reconnection happens only for text containing AT+ICF=; a type-specific ICF
					// command without that text is sent but the local port is not changed. The
					// one-second pause precedes Detect at the new framing.
					comPort.Parity = parity;
					comPort.DataBits = dataBits;
					comPort.StopBits = stopBits;

					System.Threading.Thread.Sleep(1000);
					if (Detect())
					{
						AppLogger.LogMessage("Подключение к модему установлено.");
					}
					else
					{
						throw new ModemTuneException("Не удалось обнаружить модем с новыми параметрами порта.",
							ModemAutoTuneResultCode.ModemIsNotDetectedAfterChangePortParameters);
					}
				}
			}
		}

		/// <summary> Устанавливает скорость порта модма </summary>
		public override void SetBaudRate(int baudRate)
		{
			// For example, 115200 produces AT+IPR=115200 and then AT&W. The local speed change and
			// re-detection happen between the two commands, so AT&W travels at the new speed.
			string[] commands = GetCommandsForSetBaudRate(baudRate);
			foreach (string command in commands)
			{
				commandSender.SendCommand(command, type.CommandTerminator);
				// Выполняем если модем не поддерживает команду AT+ICF.
				// Этой командой меняем скорость порта.
				if (command.Contains("AT+IPR="))
				{
					AppLogger.LogMessage("Скорость порта модема изменена.");
					AppLogger.LogMessage("Переподключаемся с новой скоростью порта...");

					comPort.BaudRate = baudRate;

					System.Threading.Thread.Sleep(1000);
					if (Detect())
					{
						AppLogger.LogMessage("Подключение к модему установлено.");
					}
					else
					{
						throw new ModemTuneException("Не удалось обнаружить модем с новой скоростью порта.",
							ModemAutoTuneResultCode.ModemIsNotDetectedAfterChangePortParameters);
					}
				}
			}
		}

		/// <summary>
		/// Проверяет зарегистрирован ли модем в сети GSM/Domain - Selected.
		/// </summary>
		public bool CheckNetworkRegistration()
		{
			// The registration state follows the comma in the reply. "+CREG: 0,1" (home network)
			// and "+CREG: 0,5" (roaming) return true, while "0,2" or "0,3" return false. Errors
			// from the sender are not caught here.
			string response = commandSender.SendCommand("AT+CREG?", type.CommandTerminator);
			// Если статус регистрации 1 (домашняя сеть) или 5 (роуминг), то считаем, что модем подключен к сети
			if ((response.Contains(",1")) || (response.Contains(",5")))
			{
				return true;
			}
			return false;
		}

		/// <summary> Обновляет информацию о модеме. </summary>
		public override void RefreshInfo()
		{
			ModemInfo modemInfo = new ModemInfo();

			string response = "";

			string[] commands = GetModemInfoCommands();
			foreach (string command in commands)
			{
				try
				{
					// This uses the overload without a terminator and reads no type field, so it
					// also works on a modem that ModemManager.GetModem created with a null type.
					response = commandSender.SendCommand(command);

					// Each reply is routed by exact command text. ATI, ATI1, ATI3 and AT+COPS=3,0
					// have no branch, so they are sent but their replies are not stored.
					if (command == "AT+CGMM")
					{
						modemInfo.Model = CommandResponseParser.TrimResponse(response, command);
					}

					if (command == "AT+CGMI")
					{
						modemInfo.Manufacturer = CommandResponseParser.TrimResponse(response, command);
					}

					if (command == "AT+CGMR")
					{
						modemInfo.FirmwareVersion = CommandResponseParser.TrimResponse(response, command);
					}

					if (command == "AT+CGSN")
					{
						modemInfo.Imei = CommandResponseParser.TrimResponse(response, command);
					}
					if (command == "AT+COPS?")
					{
						modemInfo.Operator = CommandResponseParser.ParseAtCops(response);
					}
					if (command == "AT+CPIN?")
					{
						modemInfo.SimCard = CommandResponseParser.ParseCpin(response);
					}
					if (command == "AT+CREG?")
					{
						modemInfo.NetworkRegistration = CommandResponseParser.ParseCreg(response);
					}
					if (command == "AT+CSQ")
					{
						modemInfo.Signal = CommandResponseParser.ParseSignalQualityAnswer(response);
					}
				}
				catch (ExecuteCommandException ex)
				{
					AppLogger.LogError(ex.Message);
				}
			}

			this.info = modemInfo;
		}

		public void CheckSignalLevel()
		{
			string response = "";
			try
			{
				// A failed query is logged and the check ends without any message about the level.
				response = commandSender.SendCommand("AT+CSQ", type.CommandTerminator);
			}
			catch (ExecuteCommandException ex)
			{
				AppLogger.LogError(ex.Message);
				return;
			}

			// Example: "+CSQ: 15,99" gives 15, so -113 + 2*15 = -83 dBm and 15/31 = 48%. A value
			// of 99 means unknown, values below 13 add a warning, and a non-matching reply is
			// ignored.
			Regex regex = new Regex(@"\+CSQ: (?<signal_level>[0-9]+),[0-9]+");
			Match match = regex.Match(response);

			if (match.Success)
			{
				int signalLevel = int.Parse(match.Groups["signal_level"].Value);

				if (signalLevel == 99)
				{
					AppLogger.LogMessage("Уровень сигнала неизвестен, или его невозможно определить");
				}
				else
				{
					float signalLevelDbm = -113 + 2 * signalLevel;
					float signalLevelPercent = (signalLevel / 31f) * 100;
					AppLogger.LogMessage(String.Format("Уровень сигнала: {0} CSQ ({1} dBm), {2}% от максимального.",
						signalLevel, signalLevelDbm, (int)signalLevelPercent));
					if (signalLevel < 13)
					{
						AppLogger.LogMessage("Низкий уровень сигнала. Связь может быть нестабильной. Минимальный рекомендуемый уровень сигнала 13 CSQ");
					}
				}
			}
		}

		/// <summary> Проверяет наличие SIM-карты в модеме. </summary>
		/// <returns> true - SIM-карта установлена; иначе - false. </returns>
		public bool CheckSimCard()
		{
			string response = "";

			try
			{
				// An error that still carries the modem's text is examined below like a normal
				// reply. With no text, the check fails at once with SimCardCheckError.
				response = commandSender.SendCommand("AT+CPIN?", type.CommandTerminator);
			}
			catch (ExecuteCommandException ex)
			{
                if (String.IsNullOrEmpty(ex.ModemResponse))
                {
                    throw new ModemTuneException(ex.Message, ModemAutoTuneResultCode.SimCardCheckError);
                }
                else
                {
                    response = ex.ModemResponse;
                }
			}

			if (response.Contains(@"CPIN:"))
			{
				// "+CPIN: READY" returns true and "+CPIN: SIM PIN" returns false; any other state,
				// such as SIM PUK, throws SimCardCheckError.
				string errorCode = GetCpinErrorCode(response);
				switch (errorCode)
				{
					case @"READY":
						// Когда оператор готов обрашаться с SIM-картой, то возвращается READY
						return true;
					case @"SIM PIN":
						// Когда модем потребует ввода PIN-кода SIM-карты, то возвращается SIM PIN
						return false;
					default:
						throw new ModemTuneException(
							String.Format("Модем вернул состояние {0}. Ожидалось состояние READY или SIM PIN.", errorCode),
							ModemAutoTuneResultCode.SimCardCheckError);
				}
			}
			else if (CommandResponseParser.ContainsResultCode(response, @"OK"))
			{
				// A bare OK with no +CPIN line is taken as a SIM being present.
				return true;
			}
			else if (response.Contains(@"CME ERROR"))
			{
				// For example, "+CME ERROR: 10" yields 10, which is reported as no SIM; any other
				// code becomes SimCardCheckError with the number in the message.
				int errorCode = GetCmeErrorCode(response);
				// Если SIM-карта не установлена, то возвращается CME ERROR: 10.
				if (errorCode == 10)
				{
					throw new ModemTuneException(@"SIM-карта не обнаружена.", ModemAutoTuneResultCode.SimCardNotInserted);
				}
				else
				{
					throw new ModemTuneException(@"Ошибка при проверке наличия SIM-карты. CME ERROR: " + errorCode, ModemAutoTuneResultCode.SimCardCheckError);
				}
			}
			else if (CommandResponseParser.ContainsResultCode(response, @"ERROR"))
			{
                // Если SIM-карта не установлена, то возвращается ERROR.
                throw new ModemTuneException(@"SIM-карта не обнаружена.", ModemAutoTuneResultCode.SimCardNotInserted);
			}

			throw new ModemTuneException(@"Ошибка проверки состояния SIM-карты.", ModemAutoTuneResultCode.SimCardCheckError);
		}

		/// <summary> Возвращает код состояния SIM-карты. </summary>
		private string GetCpinErrorCode(string response)
		{
			// Multiline lets ^ match a +CPIN line that follows an echoed command line. The state
			// is one word or two words joined by a space, such as READY or SIM PIN.
			Regex r = new Regex(@"^\+CPIN:\s(?<state>\w+( \w+)?)", RegexOptions.Multiline);
			Match m = r.Match(response);
			if (m.Success)
			{
				return m.Groups["state"].Value;
			}

			throw new ModemTuneException(@"Ответ модема не содержит кода состояния SIM-карты.", ModemAutoTuneResultCode.SimCardCheckError);
		}

		/// <summary> Получает код ошибки CME с ответа модема. </summary>
		private int GetCmeErrorCode(string response)
		{
			// Takes the first run of digits anywhere in the reply; a run too large for int fails
			// TryParse and falls through to the exception below.
			Regex r = new Regex(@"\d+", RegexOptions.Singleline);
			if (r.IsMatch(response))
			{
				int errorCode = 0;
				if (int.TryParse(r.Match(response).Value, out errorCode))
				{
					return errorCode;
				}
			}
			throw new ModemTuneException(@"Ответ модема не содержит кода ошибки CME.", ModemAutoTuneResultCode.SimCardCheckError);
		}

		public void ResetPinCode(string pinCode)
		{
			// The PIN is entered first to unlock the SIM, then AT+CLCK with mode 0 turns off the
			// PIN request for the SC facility. For example, PIN 1234 sends AT+CLCK="SC",0,"1234".
			// Failures pass out of the sender uncaught.
			string cpinCommand = "AT+CPIN=" + pinCode;
			commandSender.SendCommand(cpinCommand, Type.CommandTerminator);

			string clockCommand = String.Format("AT+CLCK=\"SC\",0,\"{0}\"", pinCode);
			commandSender.SendCommand(clockCommand, Type.CommandTerminator);
		}

		/// <summary>
		/// Отправляет команду мониторинга сети (для телефонов - ответ в частности содержит CellId)
		/// </summary>
		/// <returns> Ответ модема на команду </returns>
		public string SendSellMonitoringCommand()
		{
			// The command is looked up in the type description by its Title; a missing entry or
			// empty text raises a plain Exception.
			Command cmd = Type.Commands.Where(x => x.Title == "CellMonitoring").FirstOrDefault();

			if (cmd == null || String.IsNullOrEmpty(cmd.CommandText))
			{
				throw new Exception("Модем не имеет команды для получения информации о принимаемых сигналов базовых станций.");
			}

			return commandSender.SendCommand(cmd.CommandText, Type.CommandTerminator);
		}

		/// <summary>
		/// Отправляет команду AT+CSQ (Посылает запрос величины уровня сигнала принимаемого из сети)
		/// </summary>
		/// <returns> Ответ модема на команду </returns>
		public string SendSignalQualityCommand()
		{
			if (type == null)
			{
				return commandSender.SendCommand("AT+CSQ", "\r\n");
			}

			return commandSender.SendCommand("AT+CSQ", type.CommandTerminator);
		}

		/// <summary> Производит настройку модема устройства </summary>
		public override void TuneDeviceModem(DeviceType deviceType, int ringCount, TuneErrorEventHandler errorHandler)
		{
			string[] commands = GetCommandsForDeviceModem(deviceType, ringCount);

			Tune(errorHandler, commands);
		}

		/// <summary> Производит настройку модемоа диспетчера </summary>
		public override void TuneDispatcherModem(TuneErrorEventHandler errorHandler)
		{
			string[] commands = GetCommandsForDispatcherModem();
			Tune(errorHandler, commands);
		}

		/// <summary>
		/// Shared tuning sequence. Errors are collected in error and raised once at the end as
		/// TuneError, unless a handler returning false stops tuning early without an exception.
		/// </summary>
		private void Tune(TuneErrorEventHandler errorHandler, string[] commands)
		{
			bool error = false;

			try
			{
				commandSender.SendCommand(@"AT&F", type.CommandTerminator);
			}
			catch (ExecuteCommandException ex)
			{
				// When the type declares that AT&F resets port parameters, or that echo must be
				// disabled, an AT&F failure is ignored without logging.
				if (!type.ATnFResetPortParameters && !type.NeedATE0)
				{
					// Если команда AT&F завершилась ошибкой, то скорее всего это ошибка в протоколе модема или модем не поддерживает эту команду.
					// Если AT&F не поддерживается, то хорошо бы было бы сбросить модем в заводские настройки вручную, но это не критично.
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

			if (type.SupportsAutobauding)
			{
				AppLogger.LogMessage("Настройка autobauding...");
				try
				{
					// A bare AT, passing 1000 to the sender, lets an autobauding modem pick up the
					// current speed. No reply is required, so any failure is swallowed.
					commandSender.SendCommand(@"AT", 1000);
				}
				catch (ExecuteCommandException)
				{
				}
			}

			if (type.ATnFResetPortParameters)
			{
				AppLogger.LogMessage("При загрузке заводских настроек модема были сброшены параметры порта.");
				AppLogger.LogMessage(String.Format("Устанавливаем параметры порта по умолчанию для модема: скорость \"{0}\", бит данных: \"{1}\", четность: \"{2}\", стоповых бит: \"{3}\".",
						comPort.BaudRate, 8, ComPortUtils.GetDescriptionForParity(Parity.None), ComPortUtils.GetDescriptionForStopBits(StopBits.One)));
				// The local port is reset to 8 data bits, no parity and one stop bit at the
				// current speed, followed by a one-second wait before the next command.
				comPort.Parity = Parity.None;
				comPort.DataBits = 8;
				comPort.StopBits = StopBits.One;

				System.Threading.Thread.Sleep(1000);
			}

			if (type.NeedATE0 && type.ATESupported)
			{
				// Повторяем команду отключения эхо, пока она не выполнится или не будет отменена
				while (true)
				{
					try
					{
						commandSender.SendCommand(@"ATE0", type.CommandTerminator);
						break;
					}
					catch (ExecuteCommandException ex)
					{
						AppLogger.LogError(ex.Message);
						error = true;
						if (errorHandler == null)
						{
							break;
						}
						if (errorHandler() == false)
						{
							return;
						}
					}
				}
			}

			foreach (string command in commands)
			{
				try
				{
					commandSender.SendCommand(command, type.CommandTerminator);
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

		/// <summary> Возвращает набор комманд для настройки GSM модема диспетчера </summary>
		private string[] GetCommandsForDispatcherModem()
		{
			// Unlike the dialup list, this one has no AT&F, because Tune sends it before the list.
			if (type == null)
			{
				throw new NullReferenceException("modemType");
			} 

			// Используется для настройке GSM модема диспетчера.
			List<string> commandsCollection = new List<string>();
			commandsCollection.Add(@"ATQ0");
			commandsCollection.Add(@"ATV1");
			commandsCollection.Add(@"AT&D2");
			commandsCollection.Add(@Modem.GetSetProtocolCommand(ProtocolType));
			commandsCollection.Add(@"AT&C1");

			if (!String.IsNullOrEmpty(type.DispatcherInitString))
			{
				commandsCollection.AddRange(type.DispatcherInitString.Split(new string[] { type.CommandTerminator }, StringSplitOptions.RemoveEmptyEntries));
			}

			commandsCollection.Add(@"ATS0=0");
			if (type.ATESupported)
			{
				commandsCollection.Add(@"ATE0");
			}

			commandsCollection.Add(@"AT&W");

			return commandsCollection.ToArray();
		}

		private string[] GetCommandsForSetBaudRate(int baudRate)
		{
			List<string> commandsCollection = new List<string>();
			commandsCollection.Add(@"AT+IPR=" + baudRate);
			commandsCollection.Add("AT&W");

			return commandsCollection.ToArray();
		}

		/// <summary> Получает команды для изменения параметров проткола. </summary>
		private string[] GetCommandsForSetPortParameters(Parity parity, int dataBits, StopBits stopBits)
		{
			List<string> commandsCollection = new List<string>();
			commandsCollection.Add(GetIcfCommand(parity, dataBits, stopBits));
			commandsCollection.Add("AT&W");

			return commandsCollection.ToArray();
		}

		private string GetIcfCommand(Parity parity, int dataBits, StopBits stopBits)
		{
			// A type-specific list takes priority: First picks the entry with matching parity,
			// data bits and stop bits, and throws InvalidOperationException when none matches.
			// Otherwise a generic AT+ICF=format is built, with the parity value added as a second
			// argument only when parity is not None.
			if (Type.IcfCommand != null && Type.IcfCommand.Count > 0)
			{
				return Type.IcfCommand.First(x => x.Parity == parity && x.DataBits == dataBits && x.StopBits == stopBits).CommandText;
			}
			else if (parity != Parity.None)
			{
				return String.Format("AT+ICF={0},{1}", IcfCommand.GetFormatValue(parity, dataBits, stopBits), IcfCommand.GetParityValue(parity));
			}
			else
			{
				return String.Format("AT+ICF={0}", IcfCommand.GetFormatValue(parity, dataBits, stopBits));
			}
		}

		/// <summary> позвращает список команд для определения параметров модема </summary>
		private string[] GetModemInfoCommands()
		{
			// AT+COPS=3,0 sets the operator format to long alphanumeric. It must stay before
			// AT+COPS? so that the operator is read as a name.
			return new string[]
			{
				@"ATI",
				@"ATI1",
				@"ATI3",
				@"AT+CGMI",
				@"AT+CGMM",
				@"AT+CGMR",
				@"AT+CGSN",
				@"AT+COPS=3,0",
				@"AT+COPS?",
				@"AT+CPIN?",
				@"AT+CREG?",
				@"AT+CSQ"
			};
		}

		#endregion
	}
}

/*
 * Base class for a serial modem driver. It holds the module parameters chosen from the scheme and
 * sends AT commands through a shared CommandSender. It also builds the ordered AT sequences that
 * prepare a device-side modem. Subclasses supply port changes, tuning and info refresh. Type must
 * be set, either by the constructor with a non-null modemType or by SetType, before members that
 * read Type.Commands or CommandTerminator; Detect and ShowCurrentSettings also work while it is
 * null.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Collections.Generic;

namespace Rallatro.Tools.ModemTune
{
	internal abstract class Modem
	{
		/// <summary>
		/// Never assigned in this class; subclasses fill it, and Info returns it.
		/// </summary>
		protected ModemInfo info;

		protected Rallatro.Tools.ModemTune.Scheme.GsmModuleParameters type
		{
			get { return Type; }
		}

		public Rallatro.Tools.ModemTune.Scheme.GsmModuleParameters Type { get; private set; }

		/// <summary>
		/// Only SetType assigns this, so it stays null after construction.
		/// </summary>
		public string Title { get; private set; }

		public ModemInfo Info
		{
			get { return info; }
		}

		protected readonly ComPort comPort;
		protected readonly CommandSender commandSender;

		/// <summary>
		/// A null modemType leaves Type null instead of throwing, while both collaborators are
		/// required.
		/// </summary>
		public Modem(Scheme.ModemType modemType, ComPort comPort, CommandSender commandSender)
		{
			Type = modemType?.Module;
			this.comPort = comPort ?? throw new ArgumentNullException("comPort");
			this.commandSender = commandSender ?? throw new ArgumentNullException("commandSender");
		}

		/// <summary>
		/// Unlike the constructor, this rejects a null type or a null Module, and it also sets
		/// Title.
		/// </summary>
		public void SetType(Rallatro.Tools.ModemTune.Scheme.ModemType modemType)
		{
			if (modemType == null)
				throw new ArgumentNullException("modemType");

			Type = modemType.Module ?? throw new ArgumentNullException("Module");
			Title = modemType.Title;
		}

		public abstract bool CheckSupportChangePortParameters(Parity parity, int dataBits, StopBits stopBits);
		public abstract void SetBaudRate(int baudRate);
		public abstract void SetPortParameters(Parity parity, int dataBits, StopBits stopBits);

		public void LoadUserProfileSettings()
		{
			try
			{
				// ATZ reloads the stored user profile, which AT&W in GetCommandsForDeviceModem
				// writes.
				commandSender.SendCommand("ATZ", this.type.CommandTerminator);
			}
			catch (ExecuteCommandException e)
			{
				AppLogger.LogError(e.Message);
				// Only ExecuteCommandException is translated to a TuneError; other exceptions
				// propagate unchanged.
				throw new ModemTuneException("Ошибка зугрузки настроек модема из пользовательского профиля.", ModemAutoTuneResultCode.TuneError);
			}
		}

		public void EnableCellMonitoring()
		{
			// Matches the exact title and takes the first duplicate. If the module defines no such
			// command, nothing is sent.
			var gsmCommand = Type.Commands.Where(x => x.Title == "EnableCellMonitoring").FirstOrDefault();
			if (gsmCommand != null)
				commandSender.SendCommand(gsmCommand.CommandText, this.type.CommandTerminator);
		}

		public void DisableCellMonitoring()
		{
			var gsmCommand = Type.Commands.Where(x => x.Title == "DisableCellMonitoring").FirstOrDefault();
			if (gsmCommand != null)
				commandSender.SendCommand(gsmCommand.CommandText, this.type.CommandTerminator);
		}

		public void ShowCurrentSettings()
		{
			// AT&V gets a 30000 ms timeout; when Type is null, the overload without a terminator
			// is used.
			int timeout = 30000;
			string response = "";
			try
			{
				if (Type == null)
					response = commandSender.SendCommand("AT&V", timeout);
				else
					response = commandSender.SendCommand("AT&V", timeout, Type.CommandTerminator);
			}
			catch (ExecuteCommandException e)
			{
				// The failure is only logged, so response stays empty and the OK check below
				// throws.
				AppLogger.LogError(e.Message);
			}

			if (!CommandResponseParser.ContainsResultCode(response, "OK"))
				throw new ModemTuneException("Подключенное устройство не является модемом и не может быть настроено при помощи утилиты.", 
											 ModemAutoTuneResultCode.TuneError);
		}

		public bool Detect()
		{
			string response = "";
			try
			{
				// No terminator is passed because Type may not be set yet; an exception leaves
				// response empty, so the method returns false.
				response = commandSender.SendCommand("ATQ0");
			}
			catch (ExecuteCommandException e)
			{
				AppLogger.LogError(e.Message);
			}

			if (CommandResponseParser.ContainsResultCode(response, "OK"))
				return true;
			else
				return false;
		}

		/// <summary>
		/// Any enum value other than the three listed throws a plain Exception.
		/// </summary>
		internal static string GetSetProtocolCommand(GsmProtocolType protocolType)
		{
			switch (protocolType)
			{
				case GsmProtocolType.v32:
					return "AT+CBST=7,0,1";
				case GsmProtocolType.v110:
					return "AT+CBST=71,0,1";
				case GsmProtocolType.Auto:
					return "AT+CBST=0,0,1";
				default: throw new Exception("Не поддерживаемый протокол передачи данных по сети GSM: " + protocolType.ToString());
			}
		}

		protected string[] GetCommandsForDeviceSettings(Scheme.DeviceType deviceType)
		{
			// A duplicate Title in the module's commands makes Add throw ArgumentException;
			// lookups are case-sensitive.
			Dictionary<string, string> commands = new Dictionary<string, string>();
			foreach (var command in type.Commands)
				commands.Add(command.Title, command.CommandText);

			List<string> deviceSettingsCommands = new List<string>();
			// Example: the device needs titles A and B, and the module has text for A but an empty
			// text for B; the result is a throw naming B, not a partial list.
			foreach (var command in deviceType.ModemCommands)
			{
				if (commands.ContainsKey(command.Title) && !string.IsNullOrEmpty(commands[command.Title]))
				{
					deviceSettingsCommands.Add(commands[command.Title]);
				}
				else
				{
					throw new ModemTuneException($"Данная модель модема не совместима с указанным прибором.\r\nНе найдена команда для модема которая устанавливает параметр: \"{command.Title}\".", ModemAutoTuneResultCode.TuneError);
				}
			}
			return deviceSettingsCommands.ToArray();
		}

		protected string[] GetCommandsForDeviceModem(Rallatro.Tools.ModemTune.Scheme.DeviceType deviceType, int ringCount)
		{
			// Order: ATQ0, the GSM protocol command, the device commands, the split init string,
			// the ATS0 ring count, ATE0, then AT&W.
			List<string> initCommands = new List<string>();
			initCommands.Add("ATQ0");

			if (type.IsGsmModem)
				initCommands.Add(GetSetProtocolCommand(GsmProtocolType.Auto));

			initCommands.AddRange(GetCommandsForDeviceSettings(deviceType));

			if (!string.IsNullOrEmpty(type.DeviceInitString))
				initCommands.AddRange(type.DeviceInitString.Split(new string[] { type.CommandTerminator }, StringSplitOptions.RemoveEmptyEntries));

			// Example: ringCount 2 gives "ATS0=2".
			initCommands.Add("ATS0=" + ringCount.ToString());

			if (type.ATESupported)
				initCommands.Add("ATE0");

			// Kept last so every preceding setting is stored in the profile.
			initCommands.Add("AT&W");
			return initCommands.ToArray();
		}

        public abstract void TuneDispatcherModem(TuneErrorEventHandler errorHandler);
        public abstract void TuneDeviceModem(Scheme.DeviceType deviceType, int ringCount, TuneErrorEventHandler errorHandler);
        public abstract void RefreshInfo();

        /// <summary>
        /// Callback that subclass tuning methods receive through their errorHandler parameters.
        /// </summary>
        public delegate bool TuneErrorEventHandler();
	}
}

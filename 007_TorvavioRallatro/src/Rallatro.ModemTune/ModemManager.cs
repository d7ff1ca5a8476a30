using System;
using System.IO.Ports;
using Rallatro.Poll;

namespace Rallatro.Tools.ModemTune
{
	/// <summary> Менеджер модема. Управляет созданием и определеним модема </summary>
	internal class ModemManager
	{
		private readonly ComPort comPort;
		private readonly CommandSender commandSender;

		/// <summary> конструктор класса </summary>
		public ModemManager(ComPort comPort, CommandSender commandSender)
		{
			// Both collaborators are required; later calls use them without checking.
			this.comPort = comPort ?? throw new ArgumentNullException("comPort");
			this.commandSender = commandSender ?? throw new ArgumentNullException("commandSender");
		}

		/// <summary> Возвращает модем в соответствии с настройками порта </summary>
		public Modem GetModem()
		{
			// The modem is queried again on every call, and the first constructor argument is
			// always null here.
			if (GetCommunicationLinkType() == CommunicationLink.Gsm)
			{
				return new GsmModem(null, comPort, commandSender);
			}
			else
			{
				return new DialupModem(null, comPort, commandSender);
			}
		}

		/// <summary>
		/// Выполняет поиск модема.
		/// </summary>
		/// <returns>
		/// true - модем найден и подключение выполнено
		/// false - модем не обнаружен на указанном порту.
		/// </returns>
		public bool DetectModem()
		{
			// ATQ0 turns result codes on. SendATQ0Command returns the reply carried by a failed
			// command, so detection can still inspect it.
			string response = SendATQ0Command();
			if (CommandResponseParser.ContainsResultCode(response, @"OK"))
			{
				return true;
			}
			else if (CommandResponseParser.ContainsResultCode(response, @"0"))
			{
				// Если модем пишет ответ в кодах (0 вместо OK),
				// заставляем модем писать ответ текстом.
				AppLogger.LogMessage("Обнаружен ответ модема в кодах. Меняем формат выдачи ответа от модема...");
				// A bare "0" is the numeric form of OK. ATV1 switches the modem to text replies
				// and detection is retried once. Any exception from ATV1 itself is not caught
				// here.
				commandSender.SendCommand(@"ATV1");
				AppLogger.LogMessage("Пробуем обнаружить модем...");
				response = SendATQ0Command();
				if (CommandResponseParser.ContainsResultCode(response, @"OK"))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary> Возвращает тип канала связи </summary>
		public CommunicationLink GetCommunicationLinkType()
		{
			// If the query throws, the reply stays empty, so any failure or non-OK reply is
			// treated as Dialup.
			string response = "";
			try
			{
				response = commandSender.SendCommand("AT+CSQ=?");
			}
			catch (ExecuteCommandException ex)
			{
				AppLogger.LogError(ex.Message);
			}
			if (CommandResponseParser.ContainsResultCode(response, @"OK"))
			{
				return CommunicationLink.Gsm;
			}
			//Если в ответе на команду "AT+CSQ=?" не вернулся результат "OK", то подключение по телефонной линии
			return CommunicationLink.Dialup;
		}

		/// <summary>
		/// Отправляет команду модему без перадачи управления кодам исключений.
		/// Возвращает полученный ответ
		/// </summary>
		/// <returns> Ответ модема на команду </returns>
		private string SendATQ0Command()
		{
			try
			{
				return commandSender.SendCommand(@"ATQ0");
			}
			catch (ExecuteCommandException ex)
			{
				AppLogger.LogError(ex.Message);
				// The reply collected before the failure goes back to the caller instead of the
				// exception.
				return ex.ModemResponse;
			}
		}
	}
}

/*
 * Sends GSM modem commands for a poll port to the server as HTTP POST requests and turns the
 * replies into result objects. Each public method first validates the port through CheckPort and
 * falls back to the shared default options when none are given. It then builds a route that
 * contains the port id and carries the allowEnqueue flag as a query parameter, and posts through
 * the port's own client. Signal-level and reboot requests put the command name in the route, while
 * an AT command posts to the bare GsmCommand route with its text and timeout in the body. Only a
 * successful signal reading changes state on the port object.
 */
using Rallatro.Http;
using Rallatro.Interop;
using Rallatro.Utils;
using System;
using System.Threading.Tasks;

namespace Rallatro.Poll
{
	/// <summary>
	/// Предоставляет методы для отправки команд GSM-модемам порта опроса.
	/// </summary>
	public static class PollPortCommandExtensions
	{
		/// <summary>
		/// Запрашивает уровень сигнала сети GSM.
		/// </summary>
		/// <param name="pollPort">Порт опроса.</param>
		/// <param name="options">Настройки отправки.</param>
		public static async Task<SignalLevelCommandResult> GetSignalLevel(this PollPort pollPort,
			GsmModemCommandOptions options = null)
		{
			CheckPort(pollPort);
			// Default is one shared static instance, so changing its AllowEnqueue would affect
			// every caller that passes null.
			if (options == null) { options = GsmModemCommandOptions.Default; }

			// The enum value is interpolated into the path by its name, for example
			// ".../GsmCommand/SignalLevel".
			var apiUri = ApiRouteBuilder.CreateDefault($"Poll/PollPorts/{pollPort.Id}/GsmCommand/{GsmModemCommand.SignalLevel}")
				.AddParameter<bool>("allowEnqueue", options.AllowEnqueue)
				.ToString();

			var result = await pollPort.Client.PostAsync<ModemSignalLevelEventAgrs>(apiUri)
				.ConfigureAwait(false);

			SignalLevelCommandResult reply;
			if (result.Success)
			{
				// The port caches only the percent value, and a failed request leaves the previous
				// level unchanged.
				pollPort.SignalLevel = result.LevelPercent;

				reply = new SignalLevelCommandResult()
				{
					Success = true,
					LevelCsq = result.LevelCsq,
					LevelDbm = result.LevelDbm,
					LevelPercent = result.LevelPercent
				};
			}
			else
			{
				reply = new SignalLevelCommandResult()
				{
					Success = false,
					ErrorReason = result.ErrorMessage
				};
			}

			return reply;
		}

		/// <summary>
		/// Перезагружает модем.
		/// </summary>
		/// <param name="pollPort">Порт опроса.</param>
		/// <param name="options">Настройки отправки.</param>
		public static async Task<PollPortCommandResult> RebootModem(this PollPort pollPort,
			GsmModemCommandOptions options = null)
		{
			CheckPort(pollPort);
			if (options == null) { options = GsmModemCommandOptions.Default; }

			var apiUri = ApiRouteBuilder.CreateDefault($"Poll/PollPorts/{pollPort.Id}/GsmCommand/{GsmModemCommand.Reboot}")
				.AddParameter<bool>("allowEnqueue", options.AllowEnqueue)
				.ToString();

			var result = await pollPort.Client.PostAsync<PollPortCommandEventArgs>(apiUri)
				.ConfigureAwait(false);

			return new PollPortCommandResult()
			{
				Success = result.Success,
				ErrorReason = result.ErrorMessage
			};
		}

		/// <summary>
		/// Выполняет руками сформированную AT-комманду.
		/// </summary>
		/// <param name="pollPort">Порт опроса.</param>
		/// <param name="commandText">Текст команды.</param>
		/// <param name="commandTimeout">Тайм-аут ожидания, с.</param>
		/// <param name="options">Настройки отправки.</param>
		public static async Task<AtCommandResult> ExecuteAtCommand(this PollPort pollPort, string commandText,
			int commandTimeout = 5, GsmModemCommandOptions options = null)
		{
			CheckPort(pollPort);
			if (string.IsNullOrEmpty(commandText)) { throw new ArgumentNullException("commandText"); }
			// The timeout is in seconds with a default of 5, and zero or negative values are
			// rejected before any request is sent.
			if (commandTimeout <= 0) { throw new ArgumentException("commandTimeout"); }
			if (options == null) { options = GsmModemCommandOptions.Default; }

			var apiUri = ApiRouteBuilder.CreateDefault($"Poll/PollPorts/{pollPort.Id}/GsmCommand")
				.AddParameter<bool>("allowEnqueue", options.AllowEnqueue)
				.ToString();

			var result = await pollPort.Client.PostAsync<AtCommandResultEventAgrs>(apiUri, 
				new AtCommandSettings() { Text = commandText, Timeout = commandTimeout });

			var reply = new AtCommandResult()
			{
				Success = result.Success,
				ErrorReason = result.ErrorMessage
			};

			// On failure ModemResponse stays at its default, and only ErrorReason carries
			// information.
			if (result.Success)
			{
				reply.ModemResponse = result.Response;
			}

			return reply;
		}

		/// <summary>
		/// The checks run in this order: null port, then a link type other than Gprs, then a port
		/// that is not activated, each throwing a different exception type.
		/// </summary>
		private static void CheckPort(PollPort pollPort)
		{
			if (pollPort == null) { throw new ArgumentNullException("pollPort"); }
			if (pollPort.CommLinkType != CommunicationLink.Gprs)
			{
                throw new NotSupportedException("Отправка команд возможна только портам с каналом связи '" + CommunicationLink.Gprs.GetDescription() + "'");
			}
			if (!pollPort.IsActivated)
			{
				throw new InvalidOperationException("Отправка команд возможна только активированным портам опроса");
			}
		}
	}
}

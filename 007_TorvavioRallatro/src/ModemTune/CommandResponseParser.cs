using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Rallatro.Tools.ModemTune
{
	/// <summary>
	/// Разбирает ответы модема на AT-команды.
	/// </summary>
	internal static class CommandResponseParser
	{
		private static readonly char[] LineSeparators = { '\r', '\n' };

		private static readonly string[] ResultCodes = { "OK", "ERROR", "NO ANSWER", "NO CARRIER", "BUSY", "NO DIALTONE", "CONNECT" };

		/// <summary>
		/// Проверяет, есть ли в ответе строка, равная коду (результирующий код, цифровой код или эхо команды).
		/// </summary>
		public static bool ContainsResultCode(string response, string resultCode)
		{
			if (string.IsNullOrEmpty(response))
				return false;

			foreach (string line in response.Split(LineSeparators, StringSplitOptions.RemoveEmptyEntries))
			{
				if (string.Equals(line.Trim(), resultCode, StringComparison.OrdinalIgnoreCase))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Возвращает текст ответа без эха команды, пустых строк и результирующего кода.
		/// </summary>
		public static string TrimResponse(string response, string command)
		{
			var lines = new List<string>();
			foreach (string line in (response ?? "").Split(LineSeparators, StringSplitOptions.RemoveEmptyEntries))
			{
				string text = line.Trim();
				if (text.Length == 0 || string.Equals(text, command, StringComparison.OrdinalIgnoreCase))
					continue;
				if (Array.Exists(ResultCodes, x => x == text))
					continue;
				lines.Add(text);
			}
			return string.Join("\r\n", lines);
		}

		/// <summary>
		/// Возвращает наименование оператора из ответа на AT+COPS? (+COPS: &lt;mode&gt;[,&lt;format&gt;,"&lt;oper&gt;"]),
		/// или пустую строку, если модем не выбрал оператора.
		/// </summary>
		public static string ParseAtCops(string response)
		{
			Match match = Regex.Match(response ?? "", "\\+COPS:\\s*\\d+(,\\d+,\"(?<oper>[^\"]*)\")?");
			return match.Success ? match.Groups["oper"].Value : "";
		}

		/// <summary>
		/// Возвращает состояние SIM-карты из ответа на AT+CPIN? (READY, SIM PIN, ...), или пустую строку.
		/// </summary>
		public static string ParseCpin(string response)
		{
			Match match = Regex.Match(response ?? "", "\\+CPIN:\\s*(?<state>[^\\r\\n]+)");
			return match.Success ? match.Groups["state"].Value.Trim() : "";
		}

		/// <summary>
		/// Проверяет по ответу на AT+CREG? (+CREG: &lt;n&gt;,&lt;stat&gt;), зарегистрирован ли модем
		/// в домашней сети (1) или в роуминге (5).
		/// </summary>
		public static bool ParseCreg(string response)
		{
			Match match = Regex.Match(response ?? "", "\\+CREG:\\s*\\d+,(?<stat>\\d+)");
			return match.Success && (match.Groups["stat"].Value == "1" || match.Groups["stat"].Value == "5");
		}

		/// <summary>
		/// Возвращает уровень сигнала из ответа на AT+CSQ (+CSQ: &lt;rssi&gt;,&lt;ber&gt;); 99 - уровень неизвестен.
		/// </summary>
		public static GsmSignal ParseSignalQualityAnswer(string response)
		{
			Match match = Regex.Match(response ?? "", "\\+CSQ:\\s*(?<rssi>\\d+),\\d+");
			float level = match.Success ? float.Parse(match.Groups["rssi"].Value, CultureInfo.InvariantCulture) : 99;
			return new GsmSignal(level, level == 99 ? (float?)null : 2 * level - 113);
		}
	}
}

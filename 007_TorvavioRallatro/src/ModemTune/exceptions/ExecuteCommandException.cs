/*
 * Exception for a failed modem command that carries the modem's reply, which is an empty string
 * when no reply is given.
 */
using System;

namespace Rallatro.Tools.ModemTune
{
	public class ExecuteCommandException : Exception
	{
		public string ModemResponse;

		internal ExecuteCommandException(string message)
			: base(message)
		{
			ModemResponse = "";
		}

		internal ExecuteCommandException(string message, string modemResponse)
			: base(message)
		{
			ModemResponse = modemResponse;
		}
	}
}

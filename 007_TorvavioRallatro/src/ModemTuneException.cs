/*
 * Exception carrying a ModemAutoTuneResultCode alongside its message.
 */
using System;

namespace Rallatro.Tools.ModemTune
{
	public class ModemTuneException : Exception
	{
		public ModemAutoTuneResultCode ResultCode;

		internal ModemTuneException(string message, ModemAutoTuneResultCode resultCode)
			: base(message)
		{
			ResultCode = resultCode;
		}
	}
}

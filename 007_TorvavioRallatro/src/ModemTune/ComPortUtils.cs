using System.IO.Ports;

namespace Rallatro.Tools.ModemTune
{
	/// <summary>
	/// Описания параметров COM-порта для протокола и окна.
	/// </summary>
	internal static class ComPortUtils
	{
		/// <summary> Возвращает описание четности. </summary>
		public static string GetDescriptionForParity(Parity parity)
		{
			switch (parity)
			{
				case Parity.None: return "нет";
				case Parity.Odd: return "нечет";
				case Parity.Even: return "чет";
				case Parity.Mark: return "маркер";
				case Parity.Space: return "пробел";
				default: return parity.ToString();
			}
		}

		/// <summary> Возвращает описание числа стоповых бит. </summary>
		public static string GetDescriptionForStopBits(StopBits stopBits)
		{
			switch (stopBits)
			{
				case StopBits.None: return "0";
				case StopBits.One: return "1";
				case StopBits.OnePointFive: return "1,5";
				case StopBits.Two: return "2";
				default: return stopBits.ToString();
			}
		}
	}
}

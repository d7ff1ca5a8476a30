using System;
using System.IO.Ports;
using System.Xml.Serialization;

namespace Rallatro.Tools.ModemTune.Scheme
{
	/// <summary>
	/// Команда AT+ICF (формат символа порта) для сочетания бит данных, четности и стоповых бит.
	/// </summary>
	public class IcfCommand
	{
		[XmlAttribute]
		public Parity Parity;

		[XmlAttribute]
		public int DataBits;

		[XmlAttribute]
		public StopBits StopBits;

		/// <summary> Текст команды. </summary>
		[XmlAttribute]
		public string CommandText;

		/// <summary>
		/// Возвращает формат символа AT+ICF (3GPP TS 27.007): 1 - 8 бит 2 стоп, 2 - 8 бит четность 1 стоп,
		/// 3 - 8 бит 1 стоп, 4 - 7 бит 2 стоп, 5 - 7 бит четность 1 стоп, 6 - 7 бит 1 стоп; 0 - не поддерживается.
		/// </summary>
		public static int GetFormat(Parity parity, int dataBits, StopBits stopBits)
		{
			bool withParity = parity != Parity.None;
			if (dataBits == 8)
			{
				if (!withParity)
					return stopBits == StopBits.Two ? 1 : 3;
				return stopBits == StopBits.One ? 2 : 0;
			}
			if (dataBits == 7)
			{
				if (!withParity)
					return stopBits == StopBits.Two ? 4 : 6;
				return stopBits == StopBits.One ? 5 : 0;
			}
			return 0;
		}

		/// <summary> Возвращает значение формата для команды AT+ICF. </summary>
		public static int GetFormatValue(Parity parity, int dataBits, StopBits stopBits)
		{
			int format = GetFormat(parity, dataBits, stopBits);
			if (format == 0)
				throw new ArgumentOutOfRangeException("dataBits", "Формат порта не поддерживается командой AT+ICF.");
			return format;
		}

		/// <summary> Возвращает значение четности для команды AT+ICF: 0 - нечет, 1 - чет, 2 - маркер, 3 - пробел. </summary>
		public static int GetParityValue(Parity parity)
		{
			switch (parity)
			{
				case Parity.Odd: return 0;
				case Parity.Even: return 1;
				case Parity.Mark: return 2;
				case Parity.Space: return 3;
				default: throw new ArgumentOutOfRangeException("parity");
			}
		}
	}
}

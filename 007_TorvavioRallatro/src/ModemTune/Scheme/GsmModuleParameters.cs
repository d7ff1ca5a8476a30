using System.Collections.Generic;
using System.IO.Ports;
using System.Xml.Serialization;

namespace Rallatro.Tools.ModemTune.Scheme
{
	/// <summary>
	/// Параметры GSM-модуля (или модема для телефонной линии): команды и особенности настройки.
	/// </summary>
	public class GsmModuleParameters
	{
		/// <summary> Наименование модуля. </summary>
		[XmlAttribute]
		public string Title;

		/// <summary> Окончание строки команды. </summary>
		public string CommandTerminator = "\r\n";

		/// <summary> Модем работает в сети GSM (иначе - телефонная линия). </summary>
		[XmlAttribute]
		public bool IsGsmModem;

		/// <summary> Для настройки диспетчерского модема нужна регистрация в сети. </summary>
		[XmlAttribute]
		public bool NeedCreg;

		/// <summary> Модуль поддерживает мониторинг сот. </summary>
		[XmlAttribute]
		public bool CellMonitoringSupported;

		/// <summary> Модуль поддерживает команду ATE. </summary>
		[XmlAttribute]
		public bool ATESupported;

		/// <summary> После AT&amp;F эхо нужно отключать повторно, пока ATE0 не выполнится. </summary>
		[XmlAttribute]
		public bool NeedATE0;

		/// <summary> AT&amp;F сбрасывает параметры порта модуля. </summary>
		[XmlAttribute]
		public bool ATnFResetPortParameters;

		/// <summary> Модуль подстраивается под скорость порта (autobauding). </summary>
		[XmlAttribute]
		public bool SupportsAutobauding;

		/// <summary> Модуль поддерживает команду AT+ICF. </summary>
		[XmlAttribute]
		public bool IcfSupported;

		/// <summary> Форматы AT+ICF, которые поддерживает модуль. </summary>
		public int[] SupportedIcfFormat = new int[0];

		/// <summary> Четности, которые поддерживает модуль. </summary>
		public Parity[] SupportedParity = new Parity[0];

		/// <summary> Команды AT+ICF модуля, если они отличаются от стандартных. </summary>
		public List<IcfCommand> IcfCommand = new List<IcfCommand>();

		/// <summary> Строка инициализации диспетчерского модема (команды через <see cref="CommandTerminator"/>). </summary>
		public string DispatcherInitString;

		/// <summary> Строка инициализации модема прибора учета (команды через <see cref="CommandTerminator"/>). </summary>
		public string DeviceInitString;

		/// <summary> Именованные команды модуля. </summary>
		public List<Command> Commands = new List<Command>();
	}
}

using System.Collections.Generic;
using System.IO.Ports;
using System.Xml.Serialization;

namespace Rallatro.Tools.ModemTune.Scheme
{
	/// <summary>
	/// Тип прибора учета: параметры его порта и команды, которые нужны модему прибора.
	/// </summary>
	public class DeviceType
	{
		/// <summary> Наименование прибора. </summary>
		[XmlAttribute]
		public string Title;

		[XmlAttribute]
		public int DataBits = 8;

		[XmlAttribute]
		public Parity Parity = Parity.None;

		[XmlAttribute]
		public StopBits StopBits = StopBits.One;

		/// <summary> Команды модуля (по назначению), которые нужны для работы с прибором. </summary>
		public List<Command> ModemCommands = new List<Command>();

		/// <summary> Адаптеры, через которые прибор подключают к модему. </summary>
		public List<AdapterType> Adapters = new List<AdapterType>();

		public override string ToString()
		{
			return Title;
		}
	}
}

using System.Xml.Serialization;

namespace Rallatro.Tools.ModemTune.Scheme
{
	/// <summary>
	/// Именованная AT-команда модуля.
	/// </summary>
	public class Command
	{
		/// <summary> Назначение команды (например, CellMonitoring). </summary>
		[XmlAttribute]
		public string Title;

		/// <summary> Текст команды. </summary>
		[XmlAttribute]
		public string CommandText;
	}
}

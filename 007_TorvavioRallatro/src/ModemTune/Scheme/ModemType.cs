using System.Xml.Serialization;

namespace Rallatro.Tools.ModemTune.Scheme
{
	/// <summary>
	/// Модель модема: наименование и модуль, на котором модем построен.
	/// </summary>
	public class ModemType
	{
		/// <summary> Наименование модели (его указывают в командной строке /auto). </summary>
		[XmlAttribute]
		public string Title;

		/// <summary> Наименование модуля из списка модулей. </summary>
		[XmlAttribute]
		public string ModuleTitle;

		/// <summary> Модуль модема (заполняется при чтении параметров по <see cref="ModuleTitle"/>). </summary>
		[XmlIgnore]
		public GsmModuleParameters Module;

		public override string ToString()
		{
			return Title;
		}
	}
}

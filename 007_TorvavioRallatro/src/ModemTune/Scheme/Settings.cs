using System.Collections.Generic;

namespace Rallatro.Tools.ModemTune.Scheme
{
	/// <summary>
	/// Параметры программы из файла "&lt;имя сборки&gt;.xml": модели модемов, GSM-модули и приборы учета.
	/// </summary>
	public class Settings
	{
		/// <summary> Модели модемов. </summary>
		public List<ModemType> ModemTypes = new List<ModemType>();

		/// <summary> GSM-модули и модемы с их командами. </summary>
		public List<GsmModuleParameters> Modules = new List<GsmModuleParameters>();

		/// <summary> Типы приборов учета. </summary>
		public List<DeviceType> DeviceTypes = new List<DeviceType>();
	}
}

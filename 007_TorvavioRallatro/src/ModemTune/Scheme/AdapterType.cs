using System.IO.Ports;
using System.Xml.Serialization;

namespace Rallatro.Tools.ModemTune.Scheme
{
	/// <summary>
	/// Адаптер между модемом и прибором учета: параметры порта со стороны модема.
	/// </summary>
	public class AdapterType
	{
		/// <summary> Наименование адаптера. </summary>
		[XmlAttribute]
		public string Title;

		[XmlAttribute]
		public int DataBits = 8;

		[XmlAttribute]
		public Parity Parity = Parity.None;

		[XmlAttribute]
		public StopBits StopBits = StopBits.One;

		public override string ToString()
		{
			return Title;
		}
	}
}

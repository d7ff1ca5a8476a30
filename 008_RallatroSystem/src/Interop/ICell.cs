/*
 * Pairs a numeric id and name with a device data type; ToString returns Name for text display.
 */
namespace Rallatro.Interop
{
	[Rallatro.Serialization.RallatroSerializable]
	public class Cell
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public Rallatro.Data.DeviceDataType DeviceDataType { get; set; }

		public Cell()
		{
		}

		public Cell(int id, string name, Rallatro.Data.DeviceDataType dataType)
		{
			Id = id;
			Name = name;
			DeviceDataType = dataType;
		}

		public override string ToString()
		{
			return Name;
		}
	}
}

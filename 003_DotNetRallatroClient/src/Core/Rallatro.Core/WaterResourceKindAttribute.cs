/*
 * System-type preset attribute holding six flags, including Control, which SystemTypeDescriptor
 * also files under water; Gas and Electricity are not included.
 */
namespace Rallatro.Core
{
	public class WaterResourceKindAttribute : SystemTypesAttribute
	{
		public WaterResourceKindAttribute()
			: base(SystemType.Heat | SystemType.HotWater
				| SystemType.ColdWater | SystemType.Steam
				| SystemType.Sewage| SystemType.Control) { }
	}
}

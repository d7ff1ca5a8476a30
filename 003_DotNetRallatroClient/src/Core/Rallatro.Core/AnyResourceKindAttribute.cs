/*
 * System-type preset attribute that ORs together eight SystemType flags, the same eight that
 * SystemTypeDescriptor lists, so a tagged member applies to every kind.
 */
namespace Rallatro.Core
{
	public class AnyResourceKindAttribute : SystemTypesAttribute
	{
		public AnyResourceKindAttribute()
			: base(SystemType.Heat | SystemType.HotWater
				| SystemType.ColdWater | SystemType.Steam
				| SystemType.Gas | SystemType.Electricity
				| SystemType.Sewage | SystemType.Control) { }
	}
}

/*
 * Base attribute holding a SystemType flag set; the resource-kind presets derive from it and fix
 * their flags in their constructors.
 */
using System;

namespace Rallatro.Core
{
	public class SystemTypesAttribute : Attribute
	{
		public SystemType SystemTypes { get; }

		public SystemTypesAttribute(SystemType systemTypes)
		{
			SystemTypes = systemTypes;
		}
	}
}

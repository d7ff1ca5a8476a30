/*
 * Attribute that tags a field with a single AccessRightScope value, which callers read back
 * through Scope.
 */
using System;

namespace Rallatro.Administration
{
	[AttributeUsage(AttributeTargets.Field)]
	public class AccessRightScopeAttribute : Attribute
	{
		public AccessRightScope Scope { get; }

		public AccessRightScopeAttribute(AccessRightScope scope)
		{
			Scope = scope;
		}
	}
}

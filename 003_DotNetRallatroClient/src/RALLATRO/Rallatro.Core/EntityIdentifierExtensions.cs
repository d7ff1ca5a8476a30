/*
 * Extension methods that turn an int into an untyped or typed identifier, with the same
 * positive-id check.
 */
using System.Runtime.CompilerServices;

namespace Rallatro
{
	public static class EntityIdentifierExtensions
	{
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static EntityIdentifier ToId(this int id)
		{
			return EntityIdentifier.FromId(id);
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static EntityIdentifier<T> ToId<T>(this int id)
		{
			return new EntityIdentifier<T>(id);
		}
	}
}

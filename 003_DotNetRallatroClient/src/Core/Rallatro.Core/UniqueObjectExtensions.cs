/*
 * Wraps an object's Id in an EntityIdentifier typed by the object's static type T.
 */
namespace Rallatro.Core
{
	public static class UniqueObjectExtensions
	{
		public static EntityIdentifier<T> GetId<T>(this T uniqueObject) where T : IUniqueObject
		{
			return new EntityIdentifier<T>(uniqueObject.Id);
		}
	}
}

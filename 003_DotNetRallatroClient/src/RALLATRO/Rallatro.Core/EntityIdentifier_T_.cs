/*
 * A typed identifier that wraps an untyped EntityIdentifier, so ids of different entity types
 * cannot be mixed at compile time. Comparison, hashing and text all use the wrapped Value.
 */
namespace Rallatro
{
	// Represents identifier of database entity.
	// T is an entity type.
	public readonly struct EntityIdentifier<T>
	{
		public EntityIdentifier Id { get; }

		public int Value => this.Id.Value;

		public EntityIdentifier(int value)
		{
			// The implicit int conversion runs here, so a non-positive value throws just as it
			// does for the untyped struct.
			this.Id = value;
		}

		public EntityIdentifier(EntityIdentifier id)
		{
			this.Id = id;
		}

		public static bool operator ==(EntityIdentifier<T> id1, EntityIdentifier<T> id2)
		{
			return id1.Value == id2.Value;
		}

		public static bool operator !=(EntityIdentifier<T> id1, EntityIdentifier<T> id2)
		{
			return id1.Value != id2.Value;
		}

		public override bool Equals(object obj)
		{
			// Only an identifier with the same T matches, so a boxed int or an untyped identifier
			// with the same number returns false.
			if (obj is EntityIdentifier<T> entityIdentifier)
			{
				return this.Value == entityIdentifier.Value;
			}

			return false;
		}

		public override int GetHashCode()
		{
			return this.Value;
		}

		public override string ToString()
		{
			return this.Value.ToString();
		}
	}
}

/*
 * A value wrapper for a database entity id that only accepts positive integers. The constructor,
 * the implicit int conversion and FromId all take the same validated path. Equality and hashing
 * depend on Value alone, and an identifier compares equal both to another identifier and to a
 * plain int with the same number.
 */
using System;

namespace Rallatro
{
	// Represents identifier of any database entity.
	// If T is an entity type, use EntityIdentifier<T> instead.
	public struct EntityIdentifier
	{
		public int Value { get; }

		public EntityIdentifier(int id)
		{
			// Zero and negative ids are rejected, so a constructed identifier always holds 1 or
			// more.
			if (id <= 0)
			{
				throw new ArgumentException("Идентификатор задан неверно", nameof(id));
			}

			this.Value = id;
		}

		/// <summary>
		/// Because this conversion runs the constructor, assigning an int such as 0 throws
		/// ArgumentException instead of producing an identifier.
		/// </summary>
		public static implicit operator EntityIdentifier(int id)
		{
			return new EntityIdentifier(id);
		}

		public static EntityIdentifier FromId(int id)
		{
			return new EntityIdentifier(id);
		}
		
		public override string ToString()
		{
			return this.Value.ToString();
		}
		
		public override int GetHashCode()
		{
			return this.Value;
		}

		public override bool Equals(object obj)
		{
			if (obj is EntityIdentifier entityIdentifier)
			{
				return entityIdentifier.Value == this.Value;
			}
			
			// A boxed int with the same number counts as equal, which matches the == overload that
			// takes an int.
			if (obj is int id)
			{
				return id == this.Value;
			}

			return false;
		}

		public static bool operator ==(EntityIdentifier id1, int id2)
		{
			return id1.Value == id2;
		}

		public static bool operator !=(EntityIdentifier id1, int id2)
		{
			return id1.Value != id2;
		}

		public static bool operator ==(EntityIdentifier id1, EntityIdentifier id2)
		{
			return id1.Value == id2.Value;
		}

		public static bool operator !=(EntityIdentifier id1, EntityIdentifier id2)
		{
			return id1.Value != id2.Value;
		}
	}
}

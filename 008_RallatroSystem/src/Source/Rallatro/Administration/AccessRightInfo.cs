using System;
using System.Collections;
using System.Collections.Generic;

namespace Rallatro.Administration
{
	/// <summary>
	/// Описывает разрешение.
	/// </summary>
	public class AccessRightInfo
	{
		/// <summary>
		/// Идентификатор разрешения.
		/// </summary>
		public AccessRight AccessRight { get; private set; }

		/// <summary>
		/// Имя категории разрешений.
		/// </summary>
		public string GroupTitle { get; private set; }

		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="AccessRightInfo"/>.
		/// </summary>
		public AccessRightInfo()
		{
		}

		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="AccessRightInfo"/>.
		/// </summary>
		/// <param name="accessRight">Идентификатор разрешения.</param>
		/// <param name="groupTitle">Имя категории разрешений.</param>
		public AccessRightInfo(AccessRight accessRight, string groupTitle)
		{
			// Zero and negative identifiers are both rejected. The parameterless constructor skips
			// this check and leaves AccessRight at its default.
			if (accessRight <= 0)
			{
				ThrowHelper.ThrowInvalidIdentifierException(nameof(accessRight));
			}

			AccessRight = accessRight;
			// Only null is rejected; an empty group title is accepted as is.
			GroupTitle = groupTitle ?? throw new ArgumentNullException(nameof(groupTitle));
		}
	}

	/// <summary>
	/// Коллекция описаний разрешений.
	/// </summary>
	public class AccessRightInfoCollection : ICollection<AccessRightInfo>
	{
		/// <summary>
		/// Получает значение, указывающее, была ли изменена коллекция.
		/// </summary>
		public bool IsModified { get; private set; } = false;

		/// <summary>
		/// Keeps insertion order. AccessRightInfo overrides no Equals here, so Contains and IndexOf
		/// compare by reference: two instances with the same right count as different items.
		/// </summary>
		private readonly List<AccessRightInfo> innerList = new List<AccessRightInfo>();

		/// <inheritdoc/>
		public int Count => innerList.Count;

		/// <inheritdoc/>
		public bool IsReadOnly => false;

		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="AccessRightInfoCollection"/>.
		/// </summary>
		public AccessRightInfoCollection()
		{
		}

		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="AccessRightInfoCollection"/>.
		/// </summary>
		/// <param name="operations">Разрешения.</param>
		public AccessRightInfoCollection(AccessRightInfo[] operations)
		{
			// Items are taken as given, with no null or duplicate check. IsModified stays false,
			// so the initial contents count as the unmodified state.
			innerList.AddRange(operations);
		}

		/// <inheritdoc/>
		public void Add(AccessRightInfo item)
		{
			// Goes through Insert so that the null check, the duplicate check and the modified
			// flag apply to appends too.
			Insert(innerList.Count, item);
		}

		/// <summary>
		/// Добавляет разрешения в коллекцию.
		/// </summary>
		/// <param name="items">Разрешения.</param>
		public void AddRange(AccessRightInfo[] items)
		{
			innerList.AddRange(items);
		}

		/// <summary>
		/// Вставляет разрешение в определенную позицию.
		/// </summary>
		/// <param name="index">Индекс.</param>
		/// <param name="item">Значение.</param>
		public void Insert(int index, AccessRightInfo item)
		{
			if (item == null)
			{
				throw new ArgumentNullException(nameof(item));
			}

			// Linear scan, so each insert costs O(n) on top of the list insert.
			if (innerList.Contains(item))
			{
				throw new ArgumentException("Эта учетная запись уже есть в коллекции.", nameof(item));
			}

			innerList.Insert(index, item);
			IsModified = true;
		}

		/// <inheritdoc/>
		public bool Remove(AccessRightInfo item)
		{
			if (innerList.Remove(item))
			{
				IsModified = true;
				return true;
			}

			return false;
		}

		/// <summary>
		/// Удаляет разрешение в заданной позиции.
		/// </summary>
		/// <param name="index">Индекс.</param>
		public void RemoveAt(int index)
		{
			// An out-of-range index throws from the list before the flag is set.
			innerList.RemoveAt(index);
			IsModified = true;
		}

		/// <inheritdoc/>
		public void Clear()
		{
			// Clearing an already empty collection does not mark it modified.
			if (innerList.Count > 0)
			{
				innerList.Clear();
				IsModified = true;
			}
		}

		/// <summary>
		/// Получает или задает разрешение в указанной позиции.
		/// </summary>
		/// <param name="index">Индекс.</param>
		/// <returns>Значение по указанному индексу.</returns>
		public AccessRightInfo this[int index]
		{
			get { return innerList[index]; }
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException(nameof(value));
				}

				int i = innerList.IndexOf(value);
				// Assigning an item to the slot it already occupies is allowed and still sets
				// IsModified.
				if (i >= 0 && i != index)
				{
					throw new ArgumentException("Эта учетная запись уже есть в коллекции.", nameof(value));
				}

				innerList[index] = value;
				IsModified = true;
			}
		}

		/// <summary>
		/// Определяет индекс указанного разрешения.
		/// </summary>
		/// <param name="item">Разрешение.</param>
		/// <returns>Индекс указанного элемента.</returns>
		public int IndexOf(AccessRightInfo item)
		{
			return innerList.IndexOf(item);
		}

		/// <inheritdoc/>
		public bool Contains(AccessRightInfo item)
		{
			return innerList.Contains(item);
		}

		/// <inheritdoc/>
		public void CopyTo(AccessRightInfo[] array, int arrayIndex)
		{
			innerList.CopyTo(array, arrayIndex);
		}

		/// <summary>
		/// Возвращает массив.
		/// </summary>
		/// <returns>Массив.</returns>
		public AccessRightInfo[] ToArray()
		{
			return innerList.ToArray();
		}

		/// <inheritdoc/>
		public IEnumerator<AccessRightInfo> GetEnumerator()
		{
			return innerList.GetEnumerator();
		}

		/// <inheritdoc/>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return innerList.GetEnumerator();
		}

		/// <summary>
		/// Only code inside the assembly can clear the flag; every mutator above only ever sets it.
		/// </summary>
		internal void SetUnmodified()
		{
			IsModified = false;
		}
	}
}

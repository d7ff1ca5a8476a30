using Rallatro.Diag;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Rallatro.Core
{
	/// <summary>
	/// Коллекция настроек контроля.
	/// </summary>
	public class DiagSettingCollection : IList<DiagSetting>
	{
		/// <summary>
		/// Возвращает значение, показывающее, что требуется сохранение коллекции.
		/// </summary>
		public bool IsModified
		{
			// The collection counts as modified when its own membership changed or when any item
			// reports a change of its own.
			get
			{
				if (isModified)
					return true;

				foreach (var item in innerList)
				{
					if (item.IsModified)
						return true;
				}

				return false;
			}
		}

		private bool isModified;

		/// <summary>
		/// Получает количество элементов, содержащихся в коллекции.
		/// </summary>
		public int Count
		{
			get { return innerList.Count; }
		}

		/// <summary>
		/// Получает значение, указывающее, является ли коллекция доступной только для чтения.
		/// </summary>
		public bool IsReadOnly
		{
			get { return false; }
		}

		private List<DiagSetting> innerList = new List<DiagSetting>();

		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="DiagSettingCollection"/>.
		/// </summary>
		internal DiagSettingCollection()
		{

		}

		/// <summary>
		/// The array is taken as given. The IncidentType uniqueness check applies only to later
		/// Add, Insert and indexer writes, and loading does not set isModified.
		/// </summary>
		internal DiagSettingCollection(DiagSetting[] settings)
		{
			if (settings == null)
				throw new ArgumentNullException("settings");

			innerList.AddRange(settings);
		}

		/// <summary>
		/// Добавляет элемент в коллекцию.
		/// </summary>
		/// <param name="item">Элемент для добавления в коллекцию.</param>
		public void Add(DiagSetting item)
		{
			// Add goes through Insert, so it is bound by the same null and uniqueness rules.
			Insert(innerList.Count, item);
		}

		/// <summary>
		/// This is a linear scan that returns the first index with the type, or -1 when none has
		/// it.
		/// </summary>
		private int FindByIncidentType(IncidentType type)
		{
			for (int i = 0; i < innerList.Count; i++)
			{
				if (innerList[i].IncidentType == type)
					return i;
			}

			return -1;
		}

		/// <summary>
		/// Вставляет элемент в коллекцию с указанного индекса.
		/// </summary>
		/// <param name="index">Отсчитываемый от нуля индекс, с которого должен быть вставлен элемент <paramref name="item"/>.</param>
		/// <param name="item">Вставляемый элемент.</param>
		public void Insert(int index, DiagSetting item)
		{
			if (item == null)
				throw new ArgumentNullException("item");

			// The duplicate check runs before the list is touched, so a rejected item leaves both
			// the list and the flag unchanged.
			if (FindByIncidentType(item.IncidentType) != -1)
				throw new ArgumentException("Элемент с таким типом нештатной ситуации уже существует в коллекции.", "item.IncidentType");

			// List.Insert accepts an index from 0 to Count and throws otherwise. isModified is set
			// only after it succeeds.
			innerList.Insert(index, item);
			isModified = true;
		}

		/// <summary>
		/// Удаляет первое вхождение указанного объекта из коллекции.
		/// </summary>
		/// <param name="item">Объект для удаления из коллекции.</param>
		public bool Remove(DiagSetting item)
		{
			// Nothing is flagged when the item was not found.
			bool removed = innerList.Remove(item);
			if (removed)
				isModified = true;

			return removed;
		}

		/// <summary>
		/// Удаляет элемент по указанному индексу коллекции.
		/// </summary>
		/// <param name="index">Отсчитываемый от нуля индекс удаляемого элемента.</param>
		public void RemoveAt(int index)
		{
			// An index out of range throws here, before the flag is set.
			innerList.RemoveAt(index);
			isModified = true;
		}

		/// <summary>
		/// Удаляет все элементы коллекции.
		/// </summary>
		public void Clear()
		{
			// Clearing an empty collection does not mark it modified.
			if (innerList.Count > 0)
			{
				innerList.Clear();
				isModified = true;
			}
		}

		/// <summary>
		/// Возвращает или задает элемент в указанном индексе.
		/// </summary>
		/// <param name="index">Отсчитываемый от нуля индекс получаемого или задаваемого элемента.</param>
		/// <returns>Элемент в указанном индексе.</returns>
		public DiagSetting this[int index]
		{
			get { return innerList[index]; }
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");

				// Putting an item back at its own index, or replacing it with another item of the
				// same IncidentType at that index, is allowed. Only a match at another index is
				// rejected.
				int existingIndex = FindByIncidentType(value.IncidentType);
				if (existingIndex >= 0 && existingIndex != index)
					throw new ArgumentException("Элемент с таким типом нештатной ситуации уже существует в коллекции.", "value.IncidentType");

				innerList[index] = value;
				isModified = true;
			}
		}

		/// <summary>
		/// Выполняет поиск указанного объекта и возвращает отсчитываемый от нуля индекс первого вхождения в коллекцию.
		/// </summary>
		/// <param name="item">Объект, найденный в коллекции.</param>
		/// <returns>Отсчитываемый от нуля индекс первого вхождения аргумента <paramref name="item"/>, если он найден в коллекции; в противном случае — число -1.</returns>
		public int IndexOf(DiagSetting item)
		{
			return innerList.IndexOf(item);
		}

		/// <summary>
		/// Определяет, входит ли элемент в коллекцию.
		/// </summary>
		/// <param name="item">Элемент, расположение которого в коллекции требуется определить.</param>
		/// <returns>Значение true, если параметр <paramref name="item"/> входит в коллекцию; в противном случае — значение false.</returns>
		public bool Contains(DiagSetting item)
		{
			return innerList.Contains(item);
		}

		/// <summary>
		/// Копирует элементы коллекции в массив.
		/// </summary>
		/// <param name="array">Одномерный массив коллекции <see cref="Array"/>, являющийся конечной точкой операции копирования.</param>
		/// <param name="arrayIndex">Отсчитываемый от нуля индекс, указывающий, где следует начать копирование.</param>
		public void CopyTo(DiagSetting[] array, int arrayIndex)
		{
			innerList.CopyTo(array, arrayIndex);
		}

		/// <summary>
		/// Возвращает перечислитель, выполняющий перебор коллекции.
		/// </summary>
		public IEnumerator<DiagSetting> GetEnumerator()
		{
			return innerList.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return innerList.GetEnumerator();
		}

		/// <summary>
		/// Item flags are reset together with the collection's own flag, so IsModified reads false
		/// afterwards.
		/// </summary>
		internal void SetUnmodified()
		{
			foreach (var item in innerList)
			{
				item.SetUnmodified();
			}

			isModified = false;
		}
	}
}

using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using Rallatro.Data;

namespace Rallatro.Core
{
    /// <summary>
    /// Представляет коллекцию договорных нагрузок.
    /// </summary>
	public sealed class ContractConsumptionCollection : IList<ContractConsumption>
	{
		/// <summary>
		/// Set once in construction and never null, because both constructors reject a null measure
		/// point.
		/// </summary>
		MeasurePoint measurePoint;

        #region Modified Status

        /// <summary>
		/// Возвращает True, если коллекция была изменена.
		/// </summary>
		public bool IsModified
		{  // Проверяем признак изменения объекта и всех его элементов
			// True when the collection itself changed (insert, remove, replace or a non-empty
			// clear) or when any contained item reports its own change.
			get
			{
				if(isModified) return true;
				foreach(ContractConsumption a in innerList) if(a.IsModified) return true;
				return false;
			}
		}
		bool isModified;

		internal void SetUnmodified()
		{ // Сбрасываем признаки изменения объекта и всех его элементов
			// Clears the flag on every item as well as on the collection, since IsModified reads
			// both.
			foreach(ContractConsumption a in innerList) a.SetUnmodified();
			isModified = false;
		}

		#endregion

		#region IList Members

		/// <summary>
		/// Возвращает количество элементов.
		/// </summary>
		public int Count 
		{
			get { return innerList.Count; }
		}

		/// <summary>
		/// Возвращает True, если коллекция предназначена только для чтения.
		/// Always returns false (the collection is not read-only).
		/// </summary>
		public bool IsReadOnly
		{
			get { return false; }
		}

		#region Fields

		List<ContractConsumption> innerList = new List<ContractConsumption>();

		#endregion

		#region Constructor

		internal ContractConsumptionCollection(MeasurePoint measurePoint)
		{
			if(measurePoint == null) throw new ArgumentNullException("measurePoint");
			this.measurePoint = measurePoint;
		}
		internal ContractConsumptionCollection(MeasurePoint measurePoint, ContractConsumption[] contract) : this(measurePoint)
		{
			if(contract == null) throw new ArgumentNullException("contract");
			// Items passed here bypass Insert, so they get no null or duplicate check and the
			// collection starts unmodified.
			innerList.AddRange(contract);
		}

		#endregion

		#region Add

		/// <summary>
		/// Добавляет объект в конец коллекции.
		/// Adds an object to the end of the collection.
        /// </summary>
        public void Add(ContractConsumption item)
		{
			// Inserting at Count appends, so Add gets the same null and duplicate checks as
			// Insert.
			Insert(innerList.Count,item); // Делегируем реализацию в Insert
		}
		
		/// <summary>
		/// Вставляет объект в заданный индекс.
		/// Inserts an object at the given index.
		/// </summary>
		public void Insert(int index, ContractConsumption item)
		{
			if(item == null) throw new ArgumentNullException("item");

			// A record is a duplicate when another one has the same ContractDataParameter
			// (compared with ==) and the same Year. The check runs before the list is touched, so
			// a rejected item leaves the contents and the flag unchanged.
			if(FindExisting(item.ContractDataParameter,item.Year) != -1)
				throw new ArgumentException("Такая запись уже существует в коллекции.","item");

			innerList.Insert(index, item);
			isModified = true;
		}

		/// <summary>
		/// Проверяет коллекцию на дубли
		/// Checks for duplicates
		/// </summary>
        private int FindExisting(DataParameter dataParameter, int year)
		{
			// Linear scan that returns the index of the first match, or -1 when there is none.
			for(int i = 0; i < innerList.Count; i++)
				if(innerList[i].ContractDataParameter == dataParameter && innerList[i].Year == year) return i;
			return -1;
		}

		#endregion

		#region Remove

		/// <summary>
		/// Удаляет объект из коллекции.
		/// Removes an object from the collection.
		/// </summary>
		public bool Remove(ContractConsumption item)
		{
			// The flag is set only when an item was actually removed.
			if(innerList.Remove(item))
			{
				isModified = true;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Удаляет объект из коллекции по индексу.
		/// Removes an object at the specified index.
		/// </summary>
		public void RemoveAt(int index)
		{
			// An out-of-range index throws from the list before the flag is set.
			innerList.RemoveAt(index);
			isModified = true;
		}

		/// <summary>
		/// Удаляет все объекты из коллекции.
		/// Clears the collection.
		/// </summary>
		public void Clear()
		{
			// Clearing an empty collection does not mark it modified.
			if(innerList.Count > 0)
			{
				innerList.Clear();
				isModified = true;
			}
		}
		#endregion

        #region Index operator

        /// <summary>
		/// Возвращает или устанавливает элемент по указанному индексу.
		/// Gets or sets an object at the specified index.
		/// </summary>
		public ContractConsumption this[int index] 
		{
			get { return innerList[index]; }
			set
			{
				if (value == null) throw new ArgumentNullException("value");					

				int existing = FindExisting(value.ContractDataParameter, value.Year);
				// A match at the same index is allowed, so an item can be replaced by one with the
				// same parameter and year.
				if (existing != -1 && existing != index)
					throw new ArgumentException("Такая запись уже существует в коллекции.", "value");

				innerList[index] = value;
				isModified = true;
			}
		}

        #endregion

        /// <summary>
		/// Находит существующий объект в коллекции.
		/// Finds an object in the collection.
		/// </summary>
		public int IndexOf(ContractConsumption item)
		{
            return innerList.IndexOf(item);
		}

		/// <summary>
		/// Проверяет, содержит ли коллекция указанный объект.
		/// Checks whether the collection contains this object.
		/// </summary>
		public bool Contains(ContractConsumption item)
		{
            return innerList.Contains(item);
		}

		/// <summary>
		/// Копирует коллекцию в массив, начиная с указанного индекса.
		/// </summary>
		public void CopyTo(ContractConsumption[] array, int arrayIndex)
		{
			innerList.CopyTo(array,arrayIndex);
		}

		/// <summary>
		/// Возвращает перечислитель, который может выполнять итерацию в коллекции.
		/// </summary>
		public IEnumerator<ContractConsumption> GetEnumerator()
		{
            return innerList.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return innerList.GetEnumerator();
		}

		#endregion

	}
}

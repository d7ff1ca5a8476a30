using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

using Rallatro.Data;

namespace Rallatro.Core
{
    /// <summary>
    /// Представляет коллекцию записей с контрольными параметрами графика температуры сетевой воды.
    /// </summary>
    public sealed class ContractTemperatureCollection : IList<ContractTemperatureRecord>
	{
        #region Modified Status

        /// <summary>
		/// Возвращает True, если коллекция была изменена.
		/// </summary>
		public bool IsModified
		{  // Проверяем признак изменения объекта и всех его элементов
			// True when the collection itself changed or when any record reports a change.
			get
			{
				if(isModified) return true;
				foreach(ContractTemperatureRecord a in innerList) if(a.IsModified) return true;
				return false;
			}
		}
		bool isModified;

		internal void SetUnmodified()
		{ // Сбрасываем признаки изменения объекта и всех его элементов
			// Resets every record as well as the collection flag, since IsModified reads both.
			foreach(ContractTemperatureRecord a in innerList) a.SetUnmodified();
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

		readonly List<ContractTemperatureRecord> innerList = new List<ContractTemperatureRecord>();

		#endregion

		#region Constructor

        internal ContractTemperatureCollection()
		{ }

		internal ContractTemperatureCollection(IEnumerable<ContractTemperatureRecord> contractTemperature)
		{
			if(contractTemperature == null) throw new ArgumentNullException("contractTemperature");
			// Records given here are added without the null check and without setting the modified
			// flag, so a loaded collection starts unmodified.
			innerList.AddRange(contractTemperature);
		}

		#endregion

		#region Add

		/// <summary>
		/// Добавляет объект в конец коллекции.
		/// Adds an object to the end of the collection.
		/// </summary>
		public void Add(ContractTemperatureRecord item)
		{
			// Inserting at Count appends, so Add gets the null check from Insert.
			Insert(innerList.Count,item); // Делегируем реализацию в Insert
		}
		
		/// <summary>
		/// Вставляет объект в заданный индекс.
		/// Inserts an object at the given index.
		/// </summary>
		public void Insert(int index, ContractTemperatureRecord item)
		{
			if(item == null) throw new ArgumentNullException("item");

			innerList.Insert(index, item);
			isModified = true;
		}

		/// <summary>
		/// Ищет дубликаты
		/// Checks for duplicates
		/// </summary>
		private string FindDuplicate(ContractTemperatureRecord item)
		{
			// Returns a message naming the outdoor temperature when a record with the same
			// T_outdoor is in the list, or an empty string when none is.
			for(int i = 0; i < innerList.Count; i++)
			{
				ContractTemperatureRecord prevRecord = innerList[i];
				for(int j = i; j >= 0; j--)
				{
					if(item.T_outdoor == prevRecord.T_outdoor)
						return string.Format("Запись с Tнв = {0} уже существует в этом температурном графике."
							,prevRecord.T_outdoor);
				}
			}
            return string.Empty;
		}

		#endregion

		#region Remove

		/// <summary>
		/// Удаляет объект из коллекции.
		/// Removes an object from the collection.
		/// </summary>
		public bool Remove(ContractTemperatureRecord item)
		{
			// The flag is set only when a record was actually removed.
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
			// An out-of-range index throws before the flag is set.
			innerList.RemoveAt(index);
			isModified = true;
		}

		/// <summary>
		/// Удаляет все объекты из коллекции.
		/// Clears the collection.
		/// </summary>
		public void Clear()
		{
			// Clearing an empty collection leaves it unmodified.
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
		public ContractTemperatureRecord this[int index] 
		{
			get { return innerList[index]; }
			set
			{
				if (value == null) throw new ArgumentNullException("value");

				// Проверка на повторы temp
				ContractTemperatureRecord oldRecord = innerList[index];
				// The record at index is taken out during the search so it does not count against
				// its own replacement. It is put back before either throwing or replacing, so a
				// rejected value leaves the list unchanged.
				innerList.RemoveAt(index);
				string msg = FindDuplicate(value);
				innerList.Insert(index, oldRecord);
				if(!string.IsNullOrEmpty(msg)) throw new ArgumentException(msg,"value");

				// Setting an item flags the collection even when the same record is put back.
				innerList[index] = value;
				isModified = true;
			}
		}

        #endregion

        /// <summary>
		/// Находит существующий объект в коллекции.
		/// Finds an object in the collection.
		/// </summary>
		public int IndexOf(ContractTemperatureRecord item)
		{
            return innerList.IndexOf(item);
		}

		/// <summary>
		/// Проверяет, содержит ли коллекция указанный объект.
		/// Checks whether the collection contains this object.
		/// </summary>
		public bool Contains(ContractTemperatureRecord item)
		{
            return innerList.Contains(item);
		}

		/// <summary>
		/// Копирует коллекцию в массив, начиная с указанного индекса.
		/// </summary>
		public void CopyTo(ContractTemperatureRecord[] array, int arrayIndex)
		{
			innerList.CopyTo(array,arrayIndex);
		}

		/// <summary>
		/// Возвращает перечислитель, который может выполнять итерацию в коллекции.
		/// </summary>
		public IEnumerator<ContractTemperatureRecord> GetEnumerator()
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

using System;
using System.Collections.Generic;
using System.Linq;

namespace Rallatro.Poll
{
	/// <summary>
	/// Представляет коллекцию типов GSM-модемов.
	/// </summary>
	public class ModemTypeCollection : IReadOnlyCollection<ModemType>
	{
		private ModemType[] array;

		/// <summary>
		/// Возвращает количество элементов в коллекции.
		/// </summary>
		public int Count
		{
			get { return array.Length; }
		}

		/// <summary>
		/// Возвращает элемент по его индексу.
		/// </summary>
		/// <param name="index">Индекс элемента.</param>
		public ModemType this[int index]
		{
			// An index outside 0..Count-1 throws the array's IndexOutOfRangeException.
			get { return array[index]; }
		}

		internal ModemTypeCollection(ModemType[] array)
		{
			if (array == null) { throw new ArgumentNullException("array"); }

			// The array is stored by reference, not copied. Changes the caller makes to it show up
			// in Count, the indexer and enumeration.
			this.array = array;
		}

		/// <summary>
		/// Возвращает тип GSM-модема по указанной модели.
		/// </summary>
		/// <param name="model">Модель GSM-модема.</param>
		public ModemType GetByModel(ModemModel model)
		{
			// Unknown and any value below it are rejected. A valid model with no entry returns
			// null, and if models repeat, the first match wins.
			if (model <= ModemModel.Unknown) { throw new ArgumentException("Модель модема задана неверно.", "model"); }

			return array.FirstOrDefault(x => x.Model == model);
		}
		
		/// <summary>
		/// Получает итератор коллекции.
		/// </summary>
		public IEnumerator<ModemType> GetEnumerator()
		{
			return ((IEnumerable<ModemType>)array).GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return array.GetEnumerator();
		}
	}
}

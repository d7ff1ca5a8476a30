using System;

namespace Rallatro.Interop
{
	/// <summary>
	/// Представляет базовые параметры успешного ответа на запрос сохранения объекта.
	/// </summary>
	public class BaseSaveResponseParameters
	{
		/// <summary>
		/// Идентификатор объекта в базе данных.
		/// </summary>
		public int Id { get; set; }

		/// <summary>
		/// Время последнего изменения объекта.
		/// </summary>
		public Nullable<DateTime> DateTime { get; set; }

		/// <summary>
		/// Версия объекта (определена только для объектов с реализацией IVersionedObject).
		/// </summary>
		public byte[] EditVersion { get; set; }

        /// <summary>
        /// Создает новый экземпляр класса без значений свойств.
        /// </summary>
        public BaseSaveResponseParameters()
        {
        }
	}
}

using System;
using System.Collections.Generic;
using System.Collections;

namespace Rallatro.Core
{
    /// <summary>
    /// Представляет список типов коммуникационных контроллеров.
    /// </summary>
    public class ControllerTypeCollection : IReadOnlyCollection<ControllerType>
    {
        private ControllerType[] array;

        /// <summary>
        /// Возвращает количество элементов списка.
        /// </summary>
        public int Count => array.Length;

        /// <summary>
        /// Возвращает по индексу тип коммуникационного контроллера.
        /// </summary>
        public ControllerType this[int index] => array[index];

        // Доступ к конструктору для внутреннего использования
        internal ControllerTypeCollection(ControllerType[] array)
        {
            // The array is kept by reference, not copied. A null array throws.
            this.array = array ?? throw new ArgumentNullException(nameof(array));
        }

        /// <summary>
        /// Возвращает тип коммуникационного контроллера по его модели.
        /// </summary>
        public ControllerType GetByModel(ControllerModel model)
        {
            // Zero and negative model values are rejected before the search.
            if (model <= 0)
                throw new ArgumentException("Модель коммуникационного контроллера задана неверно.", nameof(model));

            // Linear scan where the first type with a matching model wins. Null is returned when
            // none matches.
            foreach (var item in array)
            {
                if (item.Model == model)
                    return item;
            }

            return null;
        }

        /// <summary>
        /// Возвращает итератор по коллекции.
        /// </summary>
        public IEnumerator<ControllerType> GetEnumerator()
        {
            // The cast selects the array's generic enumerator, because array.GetEnumerator alone
            // returns the non-generic one.
            return ((IEnumerable<ControllerType>)array).GetEnumerator();
        }

        /// <summary>
        /// Возвращает итератор по коллекции.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return array.GetEnumerator();
        }
    }
}

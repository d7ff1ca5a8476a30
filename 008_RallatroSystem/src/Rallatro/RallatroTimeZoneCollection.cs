using System;
using System.Collections.Generic;

namespace Rallatro
{
    /// <summary>
    /// Представляет читаемую коллекцию часовых поясов Rallatro.
    /// </summary>
    public class RallatroTimeZoneCollection : IReadOnlyCollection<RallatroTimeZone>
    {
        /// <summary>
        /// The array passed in is kept by reference, not copied. Later changes the caller makes to
        /// that array show through this read-only view.
        /// </summary>
        private RallatroTimeZone[] array;

        /// <summary>
        /// Возвращает количество элементов в коллекции.
        /// </summary>
        public int Count => array.Length;

        /// <summary>
        /// Возвращает элемент по указанному индексу.
        /// </summary>
        public RallatroTimeZone this[int index] => array[index];

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="RallatroTimeZoneCollection"/>.
        /// </summary>
        internal RallatroTimeZoneCollection()
        {
            // With no argument, the collection is empty, so Count is 0 and enumeration works
            // without a null check.
            array = new RallatroTimeZone[0];
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="RallatroTimeZoneCollection"/>.
        /// </summary>
        /// <param name="array">Массив, на основе которого строится коллекция.</param>
        /// <exception cref="ArgumentNullException"><paramref name="array"/> не может быть null.</exception>
        internal RallatroTimeZoneCollection(RallatroTimeZone[] array)
        {
            if (array == null)
            {
                throw new ArgumentNullException(nameof(array));
            }

            this.array = array;
        }

        /// <summary>
        /// Возвращает счетчик элементов коллекции.
        /// </summary>
        public IEnumerator<RallatroTimeZone> GetEnumerator()
        {
            // The cast selects the generic enumerator. Array.GetEnumerator alone returns only the
            // non-generic IEnumerator.
            return ((IEnumerable<RallatroTimeZone>)array).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return array.GetEnumerator();
        }
    }
}

using System;
using System.Collections;
using System.Collections.Generic;

namespace Rallatro.Utils
{
    /// <summary>
    /// Класс содержит статические методы для работы с массивами.
    /// </summary>
    public static class ArrayUtils
    {
        /// <summary>
        /// Выполняет обмен местами между заданными элементами массива. 
        /// </summary>
        /// <typeparam name="T">Тип переменной.</typeparam>
        /// <param name="array">Массив.</param>
        /// <param name="i">Индекс первого элемента массива [0 - (N-1)].</param>
        /// <param name="j">Индекс второго элемента массива [0 - (N-1)].</param>
        public static void Swap<T>(this T[] array, int i, int j) 
        {
            // Only null is checked. Indices outside 0..Length-1 throw IndexOutOfRangeException
            // from the array access, and equal indices leave the array unchanged.
            if (array == null) {
                throw new ArgumentNullException("array");
            }
            T tmp = array[j];
            array[j] = array[i];
            array[i] = tmp;
        }

        /// <summary>
        /// Возвращает строку, содержащую элементы массива, разделенные указанным разделителем.
        /// </summary>
        /// <param name="array">Массив.</param>
        /// <param name="separator">Разделитель.</param>
        /// <returns>Строка, содержащая элементы массива, разделенные указанным разделителем.</returns>
        public static string JoinToString(IEnumerable array, string separator) 
        {
            // Elements are converted with ToString and concatenated. For { 1, 2, 3 } and ", " the
            // result is "1, 2, 3", and an empty sequence gives an empty string.
            string result = string.Empty;
            IEnumerator enumerator = array.GetEnumerator();
            while (enumerator.MoveNext()) {
                // A separator is added only once something has been written, so none appears
                // before the first element.
                if (result.Length != 0) {
                    result += separator;
                }
                result += enumerator.Current.ToString();
            }
            return result;
        }

        /// <summary>
        /// Вычисляет сумму набора значений Single, Которые не равны null.
        /// </summary>
        /// <param name="source">Последовательность значений для вычисления суммы.</param>
        /// <returns>Сумма набора значений, которые не равны null.</returns>
        public static float? SumNullable(params float?[] source)
        {
            // The params overload allows calls like SumNullable(a, b, c) and forwards to the
            // IEnumerable overload.
            return source.SumNullable();
        }

        /// <summary>
        /// Вычисляет сумму набора значений Single, Которые не равны null.
        /// </summary>
        /// <param name="source">Последовательность значений для вычисления суммы.</param>
        /// <returns>Сумма набора значений, которые не равны null.</returns>
        public static float? SumNullable(this IEnumerable<float?> source)
        {
            // Starts as null, so an empty sequence or one made only of nulls returns null rather
            // than 0.
            float? sum = null;//result

            foreach (var value in source)
            {
                if (sum.HasValue)
                {//сумма начата
                    if (value.HasValue)
                    {//значение не нулл
                        sum = sum.Value + value.Value;
                    }
                }
                else {//сумма еще не начата
                    // Until the first value is found, the sum is replaced, which skips leading
                    // nulls; after that nulls are ignored. Example: { null, 1.5, null, 2 } gives
                    // 3.5, and { null, null } gives null.
                    sum = value;
                }
            }

            return sum;
        }

        /// <summary>
        /// Вычисляет сумму набора значений Double, Которые не равны null.
        /// </summary>
        /// <param name="source">Последовательность значений для вычисления суммы.</param>
        /// <returns>Сумма набора значений, которые не равны null.</returns>
        public static double? SumNullable(params double?[] source)
        {
            return source.SumNullable();
        }

        /// <summary>
        /// Вычисляет сумму набора значений Double, Которые не равны null.
        /// </summary>
        /// <param name="source">Последовательность значений для вычисления суммы.</param>
        /// <returns>Сумма набора значений, которые не равны null.</returns>
        public static double? SumNullable(this IEnumerable<double?> source)
        {
            // Same rules as the float overload: { null, 2.0, null, 3.0 } gives 5.0, and an empty
            // or all-null sequence gives null. Double addition may reach infinity instead of
            // throwing.
            double? sum = null;//result

            foreach (var value in source)
            {
                if (sum.HasValue)
                {//сумма начата
                    if (value.HasValue)
                    {//значение не нулл
                        sum = sum.Value + value.Value;
                    }
                }
                else
                {//сумма еще не начата
                    sum = value;
                }
            }

            return sum;
        }
    }
}

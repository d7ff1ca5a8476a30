using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Rallatro.Utils
{
    /// <summary>
    /// Представляет утилиты, реализующие сортировку.
    /// </summary>
    public static class SortUtils
    {
        /// <summary>
        /// shlwapi.dll is a Windows library, so this comparison works only on Windows.
        /// </summary>
        [DllImport("shlwapi.dll", CharSet = CharSet.Unicode, ExactSpelling = true)]
        private static extern int StrCmpLogicalW(string s1, string s2);

        /// <summary>
        /// Сравнивает строки используя "натуральную" сортировку (например, сортирует "1, 2, 10" а не "1, 10, 2").
        /// </summary>
        /// <param name="x"><b>String</b> для сравнения.</param>
        /// <param name="y"><b>String</b> для сравнения.</param>
        /// <returns>Целое число со знаком, указывающее относительные значения первого и второго аргументов.</returns>
        public static int NaturalCompareStrings(string x, string y)
        {
            // The same reference, including two nulls, compares equal, and null sorts before any
            // string. The native call therefore never receives null.
            if (object.ReferenceEquals(x, y))
            {
                return 0;
            }
            if (x == null)
            {
                return -1;
            }
            if (y == null)
            {
                return 1;
            }
            // StrCmpLogicalW compares runs of digits by numeric value and ignores case, so "file2"
            // sorts before "file10".
            return SortUtils.StrCmpLogicalW(x, y);
        }
    }

    /// <summary>
    /// Представляет метод сравнения, выполняющий "натуральную" сортировку (например, сортировка "1, 2, 10" а не "1, 10, 2").
    /// </summary>
    /// <typeparam name="T">Тип объекта, который сравнивается.</typeparam>
    public class NaturalSortComparer<T> : IComparer<T>
    {
        /// <summary>
        /// Сравнивает объекты используя "натуральную" сортировку (например, сортирует "1, 2, 10" а не "1, 10, 2").
        /// </summary>
        /// <param name="x"><b>Object</b> для сравнения.</param>
        /// <param name="y"><b>Object</b> для сравнения.</param>
        /// <returns>Целое число со знаком, указывающее относительные значения первого и второго аргументов.</returns>
        public int Compare(T x, T y) {
            // Objects are compared by their ToString text, so two different objects with the same
            // text compare as 0.
            return SortUtils.NaturalCompareStrings(x.ToString(), y.ToString());
        }
    }

    /// <summary>
    /// Представляет метод сравнения, выполняющий "натуральную" сортировку (например, сортирует "1, 2, 10" а не "1, 10, 2").
    /// </summary>
    public class NaturalSortComparer : IComparer<string>
    {
        /// <summary>
        /// Сравнивает объекты используя "натуральную" сортировку (например, сортирует "1, 2, 10" а не "1, 10, 2").
        /// </summary>
        /// <param name="x"><b>Object</b> для сравнения.</param>
        /// <param name="y"><b>Object</b> для сравнения.</param>
        /// <returns>Целое число со знаком, указывающее относительные значения первого и второго аргументов.</returns>
        public int Compare(string x, string y) {
            // Same ordering as NaturalSortComparer<T> but without ToString, so null strings are
            // accepted and sort first.
            return SortUtils.NaturalCompareStrings(x, y);
        }
    }
}

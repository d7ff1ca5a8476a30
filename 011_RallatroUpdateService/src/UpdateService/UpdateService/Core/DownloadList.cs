namespace Rallatro.UpdateService.Core
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Список загружаемых файлов.
    /// </summary>
    internal class DownloadList : IEnumerable<UpdateDistributionEntry>
    {
        /// <summary>
        /// Возвращает количество загружаемых файлов.
        /// </summary>
        public int Count
        {
            // The array is held by reference, not copied. Later changes by the caller show up in
            // Count, TotalSize and enumeration.
            get { return list.Length; }
        }

        /// <summary>
        /// Возвращает общий размер загружаемых файлов.
        /// </summary>
        public long TotalSize
        {
            // Recomputed on every read, which costs one pass over the list.
            get { return CalcTotalSize(); }
        }
        private UpdateDistributionEntry[] list;

        /// <summary>
        /// Создает экземпляр класса DownloadList.
        /// </summary>
        /// <param name="list">Список файлов.</param>
        public DownloadList(UpdateDistributionEntry[] list)
        {
            if (list == null)
                throw new ArgumentNullException("list");

            this.list = list;
        }

        private long CalcTotalSize()
        {
            // Summed as long. Sizes 3 and 5 give 8, and an empty list gives 0.
            long totalSize = 0L;
            foreach (var item in list)
                totalSize += item.Size;
            return totalSize;
        }

        /// <summary>
        /// См. IEnumerable&lt;T&gt;.GetEnumerator.
        /// </summary>
        public IEnumerator<UpdateDistributionEntry> GetEnumerator()
        {
            foreach (var item in list)
                yield return item;
        }

        /// <summary>
        /// См. IEnumerable.GetEnumerator.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            // The non-generic enumerator comes straight from the array, while the generic one goes
            // through an iterator. Both yield the same items in the same order.
            return list.GetEnumerator();
        }

    }
}

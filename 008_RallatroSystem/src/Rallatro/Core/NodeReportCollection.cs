using Rallatro.Reports;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Rallatro.Core
{
    /// <summary>
    /// Представляет коллекцию отчетов, находящихся в распоряжении объекта учета.
    /// </summary>
    public class NodeReportCollection : IList<NodeReport>
    {
        /// <summary>
        /// Словарь используемых по умолчанию установок для привязки отчетов к шаблонам.
        /// </summary>
        public static readonly Dictionary<SystemReport, SystemReportTemplate> DefaultBinding =
            new Dictionary<SystemReport, SystemReportTemplate>() {
                { SystemReport.ZalvitorDaily, SystemReportTemplate.ZalvitorDaily },
                { SystemReport.ZalvitorMonthly, SystemReportTemplate.ZalvitorMonthly },
                { SystemReport.ZalvitorDailyFull, SystemReportTemplate.ZalvitorDailyFull },
                { SystemReport.ZalvitorMonthlyFull, SystemReportTemplate.ZalvitorMonthlyFull },
                { SystemReport.ZalvitorRegistration, SystemReportTemplate.ZalvitorRegistration}
              };

        private Node node;

        /// <summary>
        /// Tracks changes to membership only. Changes inside items are picked up by IsModified
        /// through each item's own flag.
        /// </summary>
        private bool isModified;

        /// <summary>
        /// Получает значение, показывающее, отличается ли данный элемент от соответствующего
        /// существующего объекта на сервере.
        /// </summary>
        public bool IsModified
        {
            get
            {
                // True if the list itself changed or any item changed. An empty, untouched
                // collection is unmodified.
                if (isModified)
                {
                    return true;
                }

                foreach (var item in innerList)
                {
                    if (item.IsModified)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Возвращает количество элементов в коллекции.
        /// </summary>
        public int Count { get { return innerList.Count; } }

        /// <summary>
        /// Возвращает значение, показывающее, является ли коллекция только для чтения.
        /// </summary>
        public bool IsReadOnly { get { return false; } }

        private List<NodeReport> innerList = new List<NodeReport>();

        internal NodeReportCollection(Node node)
        {
            if (node == null) throw new ArgumentNullException("node");

            this.node = node;
        }

        /// <summary>
        /// Items from this array are taken as they are: there are no server or duplicate checks,
        /// and the collection stays unmodified.
        /// </summary>
        internal NodeReportCollection(Node node, NodeReport[] reports)
            : this(node)
        {
            if (reports == null) throw new ArgumentNullException("reports");

            innerList.AddRange(reports);
        }

        /// <summary>
        /// Добавляет в конец коллекции элемент.
        /// </summary>
        public void Add(NodeReport item)
        {
            // Goes through Insert so that adding is validated the same way.
            Insert(innerList.Count, item);
        }

        /// <summary>
        /// Вставляет в коллекцию элемент в заданную текущим индексом позицию.
        /// </summary>
        public void Insert(int index, NodeReport item)
        {
            if (item == null) throw new ArgumentNullException("item");

            // The checks run before the list is touched, so a rejected item leaves the collection
            // and its flag unchanged.
            if (!item.Report.BelongsTo(node.Server))
            {
                throw new ArgumentException(
                    "Отчет принадлежит другому серверу.", "item.Report");
            }

            // Reports are unique within the collection, compared with == on Report rather than by
            // NodeReport instance. Two wrappers of the same report are rejected.
            if (FindByReport(item.Report) != -1)
            {
                throw new ArgumentException(
                    "Такой отчет уже существует в коллекции.", "item.Report");
            }

            // An index outside 0..Count throws here, after the checks, and isModified stays as it
            // was.
            innerList.Insert(index, item);
            isModified = true;
        }

        /// <summary>
        /// Удаляет первое вхождение элемента из коллекции.
        /// </summary>
        /// <param name="item">Элемент для удаления в коллекции.</param>
        /// <returns>Значение true, если <paramref name="item"/> успешно удален.
        /// В противном случае — значение false. Этот метод также возвращает значение false,
        /// если <paramref name="item"/> не найден в коллекции.</returns>
        public bool Remove(NodeReport item)
        {
            if (innerList.Remove(item))
            {
                isModified = true;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Удаляет элемент коллекции с указанным индексом.
        /// </summary>
        public void RemoveAt(int index)
        {
            innerList.RemoveAt(index);
            isModified = true;
        }

        /// <summary>
        /// Удаляет все элементы коллекции.
        /// </summary>
        public void Clear()
        {
            // Clearing an already empty collection does not mark it modified.
            if (innerList.Count != 0)
            {
                innerList.Clear();
                isModified = true;
            }
        }

        /// <summary>
        /// Возвращает или задает элемент в указанном индексе.
        /// </summary>
        /// <param name="index">Индекс.</param>
        public NodeReport this[int index]
        {
            get { return innerList[index]; }
            set
            {
                if (value == null) throw new ArgumentNullException("value");

                if (!value.Report.BelongsTo(node.Server))
                {
                    throw new ArgumentException(
                        "Отчет принадлежит другому серверу.", "value.Report");
                }

                // The same report may be written back to its own slot. It is a duplicate only when
                // found at another index.
                var i = FindByReport(value.Report);
                if (i >= 0 && i != index)
                {
                    throw new ArgumentException(
                        "Такой отчет уже существует в коллекции.", "value.Report");
                }

                innerList[index] = value;
                isModified = true;
            }
        }

        private int FindByReport(Report report)
        {
            for (int i = 0; i < innerList.Count; i++)
            {
                // Linear scan that returns the first matching index, or -1.
                if (innerList[i].Report == report)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Определяет индекс указанного элемента.
        /// </summary>
        /// <param name="item">Объект, индекс которого требуется определить.</param>
        /// <returns>Индекс указанного элемента.</returns>
        public int IndexOf(NodeReport item)
        {
            // Matches by NodeReport equality, unlike the duplicate check, which matches by Report.
            return innerList.IndexOf(item);
        }

        /// <summary>
        /// Определяет, содержится ли указанное значение в коллекции.
        /// </summary>
        /// <param name="item">Объект для проверки.</param>
        /// <returns>true, если <paramref name="item"/> найден в коллекции;
        /// иначе — false.</returns>
        public bool Contains(NodeReport item)
        {
            return innerList.Contains(item);
        }

        /// <summary>
        /// Копирует полный объект <see cref="NodeReportCollection"/> в совместимый
        /// одномерный массив, начиная с указанного элемента массива.
        /// </summary>
        /// <param name="array">Одномерный массив <see cref="Array"/>, принимающий значения,
        /// копируемые из объекта <see cref="NodeReportCollection"/>. Индексирование массива
        /// должно начинаться с нуля.</param>
        /// <param name="arrayIndex">Индекс в массиве <paramref name="array"/>, с которого
        /// начинается копирование.</param>
        public void CopyTo(NodeReport[] array, int arrayIndex)
        {
            innerList.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Возвращает перечислитель, выполняющий итерации по коллекции.
        /// </summary>
        /// <returns>Объект <see cref="IEnumerator{T}"/>
        ///, который может использоваться для проверки коллекции.</returns>
        public IEnumerator<NodeReport> GetEnumerator()
        {
            return innerList.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return innerList.GetEnumerator();
        }

        /// <summary>
        /// Clears the flags of the items as well as the collection's own flag.
        /// </summary>
        internal void SetUnmodified()
        {
            foreach (var item in innerList) item.SetUnmodified();

            isModified = false;
        }
    }
}

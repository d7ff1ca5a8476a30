using Rallatro.Models;
using Rallatro.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Rallatro.Core
{
    /// <summary>
    /// Представляет список точек учета определённой инженерной системы объекта учета.
    /// </summary>
    public class NodeSystem :
        IEnumerable<RegularMeasurePoint>, INotifyPropertyChanged
    {
        /// <summary>
        /// Событие, возникающее при изменении значения свойства.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Получает тип системы.
        /// </summary>
        public SystemType Type { get; private set; }

        /// <summary>
        /// Получает объект учета.
        /// </summary>
        internal Node Node { get; private set; }

        /// <summary>
        /// Получает значение, определяющее, содержит ли система точки учета.
        /// </summary>
        public bool HasMeasurePoints
        {
            // Reads the list directly rather than building the read-only wrapper.
            get { return measurePointList.Count != 0; }
        }

        /// <summary>
        /// Возвращает значение, показывающее, отличается ли данный элемент от соответствующего
        /// существующего объекта на сервере.
        /// </summary>
        public bool IsModified { get; private set; }

        /// <summary>
        /// Точки учёта.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<RegularMeasurePoint>
            MeasurePoints
        {
            get
            {
                // A new wrapper is built on each call. It reflects later changes to the list but
                // cannot change the list.
                return new System.Collections.ObjectModel.ReadOnlyCollection<RegularMeasurePoint>(
                    measurePointList);
            }
        }

        private List<RegularMeasurePoint> measurePointList = new List<RegularMeasurePoint>();

        internal NodeSystem(SystemType type, Node node)
        {
            Type = type;

            Node = node ?? throw new ArgumentNullException("node");
        }

        /// <summary>
        /// Adding a point that is already in the list does nothing, and the limit is checked only
        /// for new additions. IsModified is not set.
        /// </summary>
        internal void AddInternal(RegularMeasurePoint measurePoint)
        {
            if (measurePoint == null) throw new ArgumentNullException("measurePointList");

            if (!measurePointList.Contains(measurePoint))
            {
                CheckMeasurePointLimit();

                measurePointList.Add(measurePoint);

                // Renumbers every point so that order numbers stay 1..Count in list order.
                UpdateMeasurePointOrders();
            }
        }

        /// <summary>
        /// Same as AddInternal, but also marks the system modified and raises PropertyChanged.
        /// </summary>
        internal void NewInternal(RegularMeasurePoint measurePoint)
        {
            AddInternal(measurePoint);
            SetModified();
        }

        /// <summary>
        /// Создает новый объект типа <see cref="RegularMeasurePoint"/> с указанным
        /// названием и устанавливает ему следующие значения свойств,
        /// соответствующие текущей системе:
        /// <code>
        /// - <see cref="RegularMeasurePoint.Node"/>
        /// - <see cref="RegularMeasurePoint.SystemType"/>
        /// </code>
        /// Также добавляет его в объект.
        /// </summary>
        /// <param name="title">Назначаемое название.</param>
        /// <returns>Созданный объект типа <see cref="RegularMeasurePoint"/>.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="title"/> равно
        /// <b>null</b>.</exception>
        /// <exception cref="InvalidOperationException">Создание новой точки учёта
        /// доступно только для существующих объектов.</exception>
        public RegularMeasurePoint NewMeasurePoint(string title)
        {
            if (title == null) throw new ArgumentNullException("title");

            if (Node.IsNewRecord)
            {
                throw new InvalidOperationException(
                    "Перед созданием точки учёта нужно завершить создание объекта.");
            }

            // Checked before the point is created, so a full system creates nothing.
            CheckMeasurePointLimit();

            var measurePoint = new RegularMeasurePoint(
                title, Type, Node, Node.Server);

            measurePointList.Add(measurePoint);
            UpdateMeasurePointOrders();

            SetModified();
            return measurePoint;
        }

        /// <summary>
        /// Удаляет новую, не сохранённую точку учёта из коллекции точек учёта.
        /// </summary>
        /// <param name="measurePoint">Точка учёта.</param>
        /// <exception cref="ArgumentNullException">Параметр <paramref name="measurePoint"/> равен null</exception>
        /// <exception cref="InvalidOperationException">Точка учета уже была создана.</exception>
        public void RemoveMeasurePoint(RegularMeasurePoint measurePoint)
        {
            if (measurePoint == null) throw new ArgumentNullException("measurePointList");

            // Only new or invalid records can be removed here. Saved points are removed by
            // deleting the point itself.
            if (!(measurePoint.IsNewRecord || measurePoint.IsInvalidRecord))
            {
                throw new InvalidOperationException(
                    "Невозможно удалить ранее существовавшую или уже созданную точку учета. " +
                    "Для удаления этой точки учета воспользуйтесь методами Delete() или " +
                    "DeleteAsync() объекта MeasurePoint.");
            }

            if (measurePointList.Contains(measurePoint))
            {
                measurePointList.Remove(measurePoint);
            }
        }

        private void UpdateMeasurePointOrders()
        {
            for (int i = 0; i < measurePointList.Count; i++)
            {
                // Order numbers start at 1. The byte cast stays in range because the list is
                // capped at 254 points.
                measurePointList[i].OrderNumber = (byte)(i + 1);
            }
        }

        /// <summary>
        /// A point that is not in the list is ignored, with no renumbering and no event.
        /// </summary>
        internal void RemoveInternal(RegularMeasurePoint measurePoint)
        {
            if (measurePointList.Contains(measurePoint))
            {
                measurePointList.Remove(measurePoint);

                UpdateMeasurePointOrders();

                SetModified();
            }
        }

        internal void UpdateMeasurePoint(RegularMeasurePoint measurePoint,
            RegularMeasurePoint newParams)
        {
            if (measurePoint == null)
            {
                throw new ArgumentNullException("measurePointList");
            }

            if (measurePointList.Contains(measurePoint))
            {
                int index = measurePointList.IndexOf(measurePoint);
                // Replaces the entry in place, so its position is kept. Order numbers are not
                // recomputed here.
                measurePointList[index] = newParams;
                SetModified();
            }
        }

        /// <summary>
        /// Устанавливает порядковый номер точки учета. При задании номера, превышающего
        /// количество точек учета системы, порядковый номер устанавливается равным
        /// количеству точек, а остальные точки соответственно смещаются.
        /// </summary>
        public void SetOrder(RegularMeasurePoint measurePoint, byte orderNumber)
        {
            if (measurePoint == null) throw new ArgumentNullException("measurePoint");

            if (!measurePointList.Contains(measurePoint))
            {
                throw new ArgumentException("Точка учета не принадлежит этой системе.",
                    "measurePointList");
            }

            // Removed first so that the clamp below counts only the other points.
            measurePointList.Remove(measurePoint);

            // Clamps to 0..Count of the remaining points. With 5 points, orderNumber 0 or 1 gives
            // index 0 and orderNumber 3 gives index 2. orderNumber 200 gives index 4, so the point
            // ends last with order number 5.
            int index = Math.Min(Math.Max(orderNumber - 1, 0), measurePointList.Count);

            measurePointList.Insert(index, measurePoint);

            UpdateMeasurePointOrders();
            SetModified();
        }

        private void CheckMeasurePointLimit()
        {
            // No more points are allowed once there are 254, which keeps order numbers within a
            // byte.
            if (measurePointList.Count == 254)
            {
                throw new ArgumentException(
                    "Превышено допустимое количество точек учета.");
            }
        }

        /// <summary>
        /// Возвращает строковое представление текущего типа системы.
        /// </summary>
        public override string ToString()
        {
            return Type.GetDescription();
        }

        /// <summary>
        /// Exposes the live list, not a copy. Changes made through it bypass renumbering and the
        /// modified flag.
        /// </summary>
        internal List<RegularMeasurePoint> MeasurePointsInternal
        {
            get { return measurePointList; }
        }

        internal void SetUnmodified()
        {
            IsModified = false;
        }

        /// <summary>
        /// The event always names IsModified, and NodeSytemsInformation forwards only that name.
        /// </summary>
        private void SetModified()
        {
            IsModified = true;
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("IsModified"));
            }
        }

        /// <summary>
        /// Возвращает перечислитель, выполняющий итерации по коллекции
        /// точек учёта выбранной системы.
        /// </summary>
        /// <returns>Объект <see cref="IEnumerator{RegularMeasurePoint}"/>
        ///, который может использоваться для проверки коллекции</returns>
        public IEnumerator<RegularMeasurePoint> GetEnumerator()
        {
            return measurePointList.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return measurePointList.GetEnumerator();
        }
    }
}

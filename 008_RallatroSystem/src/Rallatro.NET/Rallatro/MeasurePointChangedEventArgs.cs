using System;

namespace Rallatro.Core
{
    /// <summary>
    /// Аргументы события, возникающего при добавлении, удалении или изменении структуры точки учёта
    /// </summary>
    public class MeasurePointChangedEventArgs : EventArgs
    {

        /// <summary>
        /// Возвращает тип выполненной операции
        /// </summary>
        public Common.EntityOperationType Operation { get; private set; }


        /// <summary>
        /// возвращает идентификатор точки учёта, связанный с текущим событием
        /// </summary>
        public int MeasurePointId { get; private set; }


        /// <summary>
        /// Возвращает точку учёта, связанную с текущим событием
        /// </summary>
        public MeasurePoint MeasurePoint { get; private set; }


        /// <summary>
        /// Создаёт экземпляр класса
        /// </summary>
        /// <param name="operation">Тип операции</param>
        /// <param name="measurePointId">Идентификатор точки учёта</param>
        /// <param name="measurePoint">Экземпляр класса, представляющий точку учёта</param>
        internal MeasurePointChangedEventArgs(Common.EntityOperationType operation, int measurePointId, MeasurePoint measurePoint)
        {
            // The id is stored separately from the point object. Neither is checked, and the id is
            // not compared with the point.
            Operation = operation;
            MeasurePoint = measurePoint;
            MeasurePointId = measurePointId;
        }
    }
}

using Rallatro.Common;
using System;

namespace Rallatro.Core
{
    /// <summary>
    /// Представляет договорную нагрузку точки учёта
    /// </summary>
    public class MeasurePointContract
    {
        /// <summary>
        /// The owning point is checked on every setter, so the load cannot be changed once the
        /// point is deleted. Getters skip that check.
        /// </summary>
        private MeasurePoint measurePoint;

        private float heat;
        private float flow;
        private float pressIn;
        private float pressOut;
        private float tempIn;
        private float tempOut;


        /// <summary>
        /// Возвращает значение, изменена ли договорная нагрузка
        /// </summary>
        public Boolean IsModified { get; private set; }


        /// <summary>
        /// Инициализирует новый экземпляр класса
        /// </summary>
        internal MeasurePointContract(MeasurePoint measurePoint)
        {
            // A contract always has an owning point.
            if (measurePoint == null)
                throw new ArgumentNullException("measurePoint");

            this.measurePoint = measurePoint;
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса указанной договорной нагрузкой
        /// </summary>
        internal MeasurePointContract(MeasurePoint measurePoint, float heat, float flow, float pressIn,
            float pressOut, float tempIn, float tempOut)
            : this(measurePoint)
        {
            // Values given at construction do not mark the contract modified.
            this.heat = heat;
            this.flow = flow;
            this.pressIn = pressIn;
            this.pressOut = pressOut;
            this.tempIn = tempIn;
            this.tempOut = tempOut;
        }


        /// <summary>
        /// Возвращает или задаёт договорную нагрузку по объёмному расходу тепла (ГКал/ч)
        /// </summary>
        public Single Heat
        {
            get { return heat; }
            set
            {
                // The deletion check runs before the assignment. If it throws, the field and
                // IsModified stay as they were. The same order holds in every setter below.
                measurePoint.EnsureNotDeleted();
                heat = value;
                IsModified = true;
            }
        }

        /// <summary>
        /// Возвращает или задаёт договорную нагрузку по объёмному расходу теплоносителя (м3/ч)
        /// </summary>
        public Single Flow
        {
            get { return flow; }
            set
            {
                measurePoint.EnsureNotDeleted();
                flow = value;
                IsModified = true;
            }
        }

        /// <summary>
        /// Возвращает или задаёт договорную нагрузку по давлению в подающем трубопроводе (кгс/см2)
        /// </summary>
        public Single PressIn
        {
            get { return pressIn; }
            set
            {
                measurePoint.EnsureNotDeleted();
                pressIn = value;
                IsModified = true;
            }
        }

        /// <summary>
        /// Возвращает или задаёт договорную нагрузку по давлению в обратном трубопроводе (кгс/см2)
        /// </summary>
        public Single PressOut
        {
            get { return pressOut; }
            set
            {
                measurePoint.EnsureNotDeleted();
                pressOut = value;
                IsModified = true;
            }
        }

        /// <summary>
        /// Возвращает или задаёт договорную нагрузку по температуре в подающем трубопроводе (гр. Цельсия)
        /// </summary>
        public Single TempIn
        {
            get { return tempIn; }
            set
            {
                measurePoint.EnsureNotDeleted();
                tempIn = value;
                IsModified = true;
            }
        }

        /// <summary>
        /// Возвращает или задаёт договорную нагрузку по температуре в обратном трубопроводе (гр. Цельсия)
        /// </summary>
        public Single TempOut
        {
            get { return tempOut; }
            set
            {
                measurePoint.EnsureNotDeleted();
                tempOut = value;
                IsModified = true;
            }
        }


        /// <summary>
        /// Устанавливает свойство <see cref="IsModified"/> в значение false
        /// </summary>
        internal void SetUnmodified()
        {
            // Only the assembly can clear the flag. The setters only ever raise it.
            IsModified = false;
        }

    }
}

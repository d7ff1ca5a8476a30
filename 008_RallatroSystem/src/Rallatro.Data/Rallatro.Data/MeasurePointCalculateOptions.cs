using Rallatro.Data;
using Rallatro.Models;
using System;
using System.ComponentModel;

namespace Rallatro.Core
{
    /// <summary>
    /// Предоставляет управление параметрами расчёта показаний точки учёта
    /// </summary>
    public sealed class MeasurePointCalculateOptions
    {
        /// <summary>
        /// The options read and write straight into this model. GetModel returns the same instance,
        /// so changes made through either side are visible to both.
        /// </summary>
        internal MeasurePointCalcAndStorageObject Model { get; private set; }


        /// <summary>
        /// Возвращает или задаёт значение расчёта отсутсвующих суточных почасовых значений
        /// </summary>
        public bool CalculateMissingTotals { get { return Model.CalculateMissingTotals; } set { Model.CalculateMissingTotals = value; SetModified(); } }


        /// <summary>
        /// Возвращает или задаёт значение расчёта отсутсвующих суточных почасовых значений методом интерполяции
        /// </summary>
        public bool CalculateMissingTotalsByInterpolation
        {
            // The public interpolation flag is stored in the model's
            // CalculateMissingTotalsEstimate field.
            get { return Model.CalculateMissingTotalsEstimate; }
            set { Model.CalculateMissingTotalsEstimate = value; SetModified(); }
        }


        /// <summary>
        /// Возвращает или задаёт режим расчёта отсутствующих часовых объёмов
        /// </summary>
        public MissingConsumptionCalculationMode CalculateMissingHourConsumption
        {
            // Unlike the day and month modes, the hour mode is stored without validation.
            get { return Model.CalculateMissingHourConsumption; }
            set { Model.CalculateMissingHourConsumption = value; SetModified(); }
        }

        /// <summary>
        /// Возвращает или задаёт режим расчёта отсутствующих суточных объёмов
        /// </summary>
        public MissingConsumptionCalculationMode CalculateMissingDayConsumption
        {
            get { return Model.CalculateMissingDayConsumption; }
            set
            {

                // Only None, ByTotals and ByFlow are accepted. Any other value throws before the
                // model is changed, and IsModified keeps its previous state.
                switch (value)
                {
                    case MissingConsumptionCalculationMode.None:
                    case MissingConsumptionCalculationMode.ByTotals:
                    case MissingConsumptionCalculationMode.ByFlow:
                        break;

                    default:
                        throw new InvalidEnumArgumentException("value", (Int32)value, typeof(MissingConsumptionCalculationMode));
                }

                Model.CalculateMissingDayConsumption = value;
                SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задаёт режим расчёта отсутствующих месячных объёмов
        /// </summary>
        public MissingConsumptionCalculationMode CalculateMissingMonthConsumption
        {
            get { return Model.CalculateMissingMonthConsumption; }
            set
            {

                // The month mode follows the same rule as the day mode.
                switch (value)
                {
                    case MissingConsumptionCalculationMode.None:
                    case MissingConsumptionCalculationMode.ByTotals:
                    case MissingConsumptionCalculationMode.ByFlow:
                        break;

                    default:
                        throw new InvalidEnumArgumentException("value", (Int32)value, typeof(MissingConsumptionCalculationMode));
                }

                Model.CalculateMissingMonthConsumption = value;
                SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задаёт значение расчёта отсутствующих значений
        /// </summary>
        public bool CalculateMissingValues
        {
            get { return Model.CalculateMissingValues; }
            set { Model.CalculateMissingValues = value; SetModified(); }
        }

        /// <summary>
        /// Возвращает или задаёт значение расчёта отсутсвующих значений тепла
        /// </summary>
        public bool CalculateMissingHeatValues
        {
            get { return Model.CalculateMissingHeatValues; }
            set { Model.CalculateMissingHeatValues = value; SetModified(); }
        }

        /// <summary>
        /// Возвращает или задаёт значение, определяющее порядок усреднения почасовых значений при расчёте
        /// </summary>
        public ValueAveragingMode CalculatedValuesAveragingMode
        {
            get { return Model.CalculatedValuesAveragingMode; }
            set
            {
                // Only the arithmetical mean and the weighted mean are allowed.
                if (value != ValueAveragingMode.ArithmeticalMean && value != ValueAveragingMode.WeightedMean)
                    throw new InvalidEnumArgumentException("value", (Int32)value, typeof(ValueAveragingMode));

                Model.CalculatedValuesAveragingMode = value;
                SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задаёт способ отображения давления в отчётах
        /// </summary>
        public MeasurePointDisplayPressureType DisplayPressureType
        {
            get { return Model.DisplayPressureType; }
            // The display pressure type is stored without validation.
            set { Model.DisplayPressureType = value; SetModified(); }
        }

        /// <summary>
        /// Возвращает или задаёт тип давления, поддерживаемый устройством
        /// </summary>
        public PressureType DevicePressureType
        {
            get { return Model.DevicePressureType; }
            set
            {
                // Only Absolute and Gauge are accepted. This setter throws a plain
                // ArgumentException rather than InvalidEnumArgumentException.
                if (value != PressureType.Absolute && value != PressureType.Gauge)
                    throw new ArgumentException("Тип давления задан неверно.", "value");

                Model.DevicePressureType = value;
                SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задаёт значение, определяющее, следует ли применять продвинутый алгоритм интерполяции суточных значений нарастающим итогом
        /// </summary>
        public bool UseAdvancedTotalsInterpolation
        {
            get { return Model.UseAdvancedTotalsInterpolation; }
            set
            {
                Model.UseAdvancedTotalsInterpolation = value;
                SetModified();
            }
        }


        /// <summary>
        /// Возвращает или задаёт время актуальности последних данных
        /// </summary>
        public TimeSpan? LastDataShelfLife
        {
            // The model keeps whole minutes. For example, a stored value of 90 reads back as
            // 01:30:00, and a null value reads back as null.
            get { return Model.LastDataShelfLife.HasValue ? TimeSpan.FromMinutes(Model.LastDataShelfLife.Value) : (TimeSpan?)null;  }
            set
            {
                // The cast to Int32 truncates toward zero, so 01:30:59 is stored as 90 minutes.
                // Null clears the value. Like every setter here, this marks the options modified
                // even when the value is unchanged.
                Model.LastDataShelfLife = (Int32?)value?.TotalMinutes;
                SetModified();
            }
        }


        /// <summary>
        /// Инициализирует новый экземпляр класса
        /// </summary>
        public MeasurePointCalculateOptions(MeasurePointCalcAndStorageObject model)
        {
            // The model is used as passed, without a null check or a copy.
            Model = model;
        }


        /// <summary>
        /// Инициализирует новый экземпляр класса
        /// </summary>
        public MeasurePointCalculateOptions()
        {
            // A fresh model starts with its own defaults.
            Model = new MeasurePointCalcAndStorageObject();
        }


        /// <summary>
        /// IsModified starts as false in both constructors.
        /// </summary>
        internal Boolean IsModified { get; private set; }


        private void SetModified()
        {
            IsModified = true;
        }

        internal void SetUnmodified()
        {
            IsModified = false;
        }



        /// <summary>
        /// Возвращает представление, которое может быть непосредственно сериализовано
        /// </summary>
        public MeasurePointCalcAndStorageObject GetModel()
        {
            return Model;
        }

    }
}

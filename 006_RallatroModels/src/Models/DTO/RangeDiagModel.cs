/*
 * Display model for range diagnostics. It builds a parameter's unit label and short title from its
 * descriptor and sets default value limits.
 */
using Rallatro.Data;
using Rallatro.Diag;
using Rallatro.Utils;
using System.Collections.Generic;

namespace Rallatro.Interop
{
    public class RangeDiagParamDisplayModel : DiagParam
    {
        public string ParameterUnit { get; set; }

        public string Description { get; set; }

        public float MinValue { get; set; }

        public float MaxValue { get; set; }

        /// <summary>
        /// Leaves every property at its default, including MinValue and MaxValue of 0.
        /// </summary>
        public RangeDiagParamDisplayModel() { }

        public RangeDiagParamDisplayModel(IncidentType incidentType, DataParameter dataParameter, Unit reduceUnit = Unit.None, float minValue = -1000f, float maxValue = 1000f)
        {
            IncidentType = incidentType;
            // New parameters start disabled, whatever the incident type.
            IsEnabled = false;

            var dataParameterDescriptor = DataParameterDescriptor.Get(dataParameter);
            ParameterUnit = dataParameterDescriptor.SystemUnitTitle;
            // Unit.None means no divisor, so the label stays the system unit. Otherwise the reduce
            // unit's description is appended after a slash, giving "U/R" for unit U and divisor R.
            if (reduceUnit != Unit.None)
                ParameterUnit += "/" + reduceUnit.GetDescription();
            Description = dataParameterDescriptor.ShortTitle;

            // Without explicit limits, the range runs from -1000 to 1000.
            MinValue = minValue;
            MaxValue = maxValue;
        }

    }

    /// <summary>
    /// Данные для диагностик типа ИС "Диапазон допустимых значений".
    /// </summary>
    public class RangeDiagParameters
    {
        /// <summary>
        /// Коллекция диагностических параметров режима работы
        /// </summary>
        public ICollection<RangeDiagParamDisplayModel> OperatingModeOutParameters { get; set; }
        /// <summary>
        /// Коллекция диагностических параметров контроля суточного потребления
        /// </summary>
        public ICollection<RangeDiagParamDisplayModel> DailyConsumptionParameters { get; set; }
        /// <summary>
        /// Коллекция диагностических параметров контроля отклонения расхода воды
        /// </summary>
        public ICollection<ConsumptionDeviationDiagModel> ConsumptionDeviationDiagParameters { get; set; }

    }
}

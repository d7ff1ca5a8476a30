/*
 * Builds a fixed table that describes each data parameter category: its allowed units, the unit
 * its values are stored in, its display title and whether its values may be summed. The static
 * constructor creates one descriptor per listed category and keys them by category in a private
 * dictionary. The two Get overloads only read from that dictionary afterwards. The system unit of
 * each category is the first unit in its list, so the order of each unit list carries meaning.
 * ToString returns the title, so a descriptor can be shown directly wherever text is expected.
 */
using System.Collections.Generic;
using System.Linq;
using Rallatro.Utils;

namespace Rallatro.Data
{
    /// <summary>
    /// Класс-дескриптор категории
    /// </summary>
    public class DataParameterCategoryDescriptor
    {
        /// <summary>
        /// Filled once by the static constructor and only read after that. It holds one entry per
        /// category listed there.
        /// </summary>
        private static readonly Dictionary<DataParameterCategory, DataParameterCategoryDescriptor> _descriptors;

        /// <summary>
        /// Категория
        /// </summary>
        public DataParameterCategory Category { get; private set; }

        /// <summary>
        /// Доступные единицы изменения
        /// </summary>
        public Unit[] ValidUnits { get; private set; }

        /// <summary>
        /// Системная размерность, в которой хранится значения категории в базе
        /// </summary>
        public Unit SystemUnit { get; private set; }

        /// <summary>
        /// Название категории
        /// </summary>
        public string Title { get; private set; }

        /// <summary>
        /// Признак аддитивности (позволяет ли категория суммирование по параметрам)
        /// </summary>
        public bool IsAdditive { get; private set; }

        /// <summary>
        /// Runs once before the first use of the type. If it throws, every later use of the type
        /// fails with TypeInitializationException.
        /// </summary>
        static DataParameterCategoryDescriptor()
        {
            // ToDictionary throws ArgumentException on a duplicate key, so each category may
            // appear only once in this list. Descriptors built without the third argument are not
            // additive. Only Mass, Volume, Heat, Time, ActiveElectricalEnergy and
            // ReactiveElectricalEnergy pass true.
            _descriptors = new[]
            {
                    new DataParameterCategoryDescriptor(DataParameterCategory.Mass,
                        new[] {Unit.Ton, Unit.Kilogram, Unit.Kiloton}, true),
                    new DataParameterCategoryDescriptor(DataParameterCategory.Volume,
                        new[] {Unit.CubicMeter, Unit.Litre}, true),
                    new DataParameterCategoryDescriptor(DataParameterCategory.Temperature,
                        new[] {Unit.CelsiusDegree, Unit.Kelvin}),
                    new DataParameterCategoryDescriptor(DataParameterCategory.Pressure,
                        new[]
                        {
                            Unit.TechnicalAt, Unit.MegaPascal, Unit.KiloPascal, Unit.KilogramSquareMeter, Unit.Bar
                        }),
                    new DataParameterCategoryDescriptor(DataParameterCategory.PressureDrop,
                        new[]
                        {
                            Unit.TechnicalAt, Unit.MegaPascal, Unit.KiloPascal, Unit.KilogramSquareMeter, Unit.Bar
                        }),
                    new DataParameterCategoryDescriptor(DataParameterCategory.Heat,
                        new[]
                        {
                            Unit.GigaCalorie, Unit.GigaJoule, Unit.KilowattHourHeat, Unit.MegawattHour, Unit.MegaJoule,
                            Unit.TeraJoule
                        },
                        true),
                    new DataParameterCategoryDescriptor(DataParameterCategory.Time,
                        new[] { Unit.Hour, Unit.Minute, Unit.Second },
                        true),
                    new DataParameterCategoryDescriptor(DataParameterCategory.WaterLevel, new[] {Unit.Meter}),
                    new DataParameterCategoryDescriptor(DataParameterCategory.ActiveElectricalEnergy,
                        new[] {Unit.KilowattHour, Unit.WattHour}, true),
                    new DataParameterCategoryDescriptor(DataParameterCategory.ReactiveElectricalEnergy,
                        new[] {Unit.KilovarHour, Unit.VarHour}, true),
                    new DataParameterCategoryDescriptor(DataParameterCategory.ActiveElectricPower,
                        new[] {Unit.Kilowatt, Unit.Watt}),
                    new DataParameterCategoryDescriptor(DataParameterCategory.ReactiveElectricPower,
                        new[] {Unit.Kilovar, Unit.Var}),
                    new DataParameterCategoryDescriptor(DataParameterCategory.ApparentElectricPower,
                        new[] {Unit.VA}),
                    new DataParameterCategoryDescriptor(DataParameterCategory.ElectricCurrent,
                        new[] {Unit.Amper}),
                    new DataParameterCategoryDescriptor(DataParameterCategory.Voltage,
                        new[] {Unit.Volt}),
                    new DataParameterCategoryDescriptor(DataParameterCategory.Frequency,
                        new[] {Unit.Herz}),
                    new DataParameterCategoryDescriptor(DataParameterCategory.PowerFactor,
                        new Unit[] { }),
                    new DataParameterCategoryDescriptor(DataParameterCategory.PhaseAngle,
                        new[] { Unit.Degree }),
                    new DataParameterCategoryDescriptor(DataParameterCategory.ValvePercent,
                        new[] {Unit.Percent}),
                    new DataParameterCategoryDescriptor(DataParameterCategory.Coefficient,
                        new Unit[] { }),
                    new DataParameterCategoryDescriptor(DataParameterCategory.CalorificValue,
                        new[]
                        {
                            Unit.KiloCalorie, Unit.GigaCalorie, Unit.MegaCalorie,
                            Unit.Joule, Unit.KiloJoule, Unit.MegaJoule, Unit.GigaJoule, Unit.TeraJoule
                        }),
                    new DataParameterCategoryDescriptor(DataParameterCategory.Humidity,
                        new Unit[] { }),
                    new DataParameterCategoryDescriptor(DataParameterCategory.CarbonDioxideContent,
                        new[]
                        {
                            Unit.Ppm, Unit.Percent
                        }),
                        new DataParameterCategoryDescriptor(DataParameterCategory.NitrogenContent,
                        new[]
                        {
                            Unit.Ppm, Unit.Percent
                        }),
                        new DataParameterCategoryDescriptor(DataParameterCategory.Density,
                        new[]
                        {
                            Unit.KilogramPerCubicMeter
                        }),
            }.ToDictionary(x => x.Category);
        }

        /// <summary>
        /// Derives SystemUnit and Title from the arguments. It does not register the new
        /// descriptor, so only instances created in the static constructor are returned by Get.
        /// </summary>
        internal DataParameterCategoryDescriptor(DataParameterCategory category, Unit[] validUnits,
            bool isAdditive = false)
        {
            Category = category;
            // The stored array is the one the caller passed in, and its order is kept as given.
            ValidUnits = validUnits;
            // The first listed unit becomes the storage unit. For example, Mass gets Ton and
            // Pressure gets TechnicalAt. For the empty lists of PowerFactor, Coefficient and
            // Humidity, FirstOrDefault returns default(Unit) instead of throwing.
            SystemUnit = ValidUnits.FirstOrDefault();
            // The title is whatever GetDescription returns for the category value. It is fixed at
            // construction time.
            Title = category.GetDescription();
            // Defaults to false when the caller omits the argument.
            IsAdditive = isAdditive;
        }

        /// <summary>
        /// Возвращает дескриптор категории по ее перечислению
        /// </summary>
        /// <param name="category">Категория</param>
        /// <returns>Дескриптор категории</returns>
        public static DataParameterCategoryDescriptor Get(DataParameterCategory category)
        {
            // Uses the dictionary indexer, so a category with no entry in the table throws
            // KeyNotFoundException rather than returning null.
            return _descriptors[category];
        }

        /// <summary>
        /// Возвращает все дескрипторы категорий
        /// </summary>
        /// <returns>Дескриптор</returns>
        public static IEnumerable<DataParameterCategoryDescriptor> Get()
        {
            // Returns the dictionary's live value collection rather than a copy. The Dictionary
            // contract does not guarantee that enumeration follows the order of the list in the
            // static constructor.
            return _descriptors.Values;
        }

        /// <inheritdoc />
        public override string ToString()
        {
            // Returns the text that the constructor took from GetDescription.
            return Title;
        }
    }
}

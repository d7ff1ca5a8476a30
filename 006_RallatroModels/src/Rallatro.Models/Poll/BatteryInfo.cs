namespace Rallatro.Poll
{
    /// <summary>
    /// Информация о батарее
    /// </summary>
    public class BatteryInfo
    {
        /// <summary>
        /// Текущий заряд батареи, В
        /// </summary>
        public float? CurrentLevel { get; set; }
        /// <summary>
        /// Минимальный уровень заряда, В
        /// </summary>
        public float LowLevel { get; set; }
        /// <summary>
        /// Признак критически разряженной батареи
        /// </summary>
        public bool IsCritical { get; set; }

        /// <summary>
        /// Строковое представление
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Numbers use the current culture, so 3.6 prints as "3,6" under a Russian culture. A
            // null CurrentLevel prints a no-data placeholder instead of a number.
            return $"Текущий заряд: {(CurrentLevel.HasValue ? CurrentLevel.Value.ToString("0.##") : "<нет данных>")}В,  минимальный: {LowLevel.ToString("0.##")}В, батарея: {(IsCritical ? "РАЗРЯЖЕНА" : "в норме")}.";
        }
    }
}

namespace Rallatro.Poll
{
    public static class BatteryInfoExtensions
    {
        /// <summary>
        /// Проверка разряженности батареи
        /// </summary>
        /// <param name="args">Информация о батарее</param>
        /// <returns>Возвратит истину если батарея разряжена, иначе ложь</returns>
        public static bool IsBatteryLow(this BatteryInfo args)
        {
            // A LowLevel of 0 turns off the threshold check. A null CurrentLevel compares as
            // false, so only IsCritical can flag it. For example, 3.0 against 3.1 counts as low.
            return
                args.IsCritical ||
                (args.LowLevel != 0 && args.CurrentLevel <= args.LowLevel);
        }
    }
}

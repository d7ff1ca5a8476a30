namespace Rallatro.Core
{
    /// <summary>
    /// Статистика сеансов переопроса приборов учета по GPRS
    /// </summary>
    public sealed class GprsModemStatistics
    {

        /// <summary>
        /// Возвращает количество сеансов за текущие сутки
        /// </summary>
        public int TodaySessionCount { get; private set; }

        /// <summary>
        /// Возвращает переданный объем данных (байт) за текущие сутки
        /// </summary>
        public long TodayGprsTraffic { get; private set; }

        /// <summary>
        /// Возвращает количество сеансов за предыдущие сутки
        /// </summary>
        public int YesterdaySessionCount { get; private set; }

        /// <summary>
        /// Возвращает переданный объем данных (байт) за предыдущие сутки
        /// </summary>
        public long YesterdayGprsTraffic { get; private set; }

        /// <summary>
        /// Возвращает количество сеансов в текущем месяце
        /// </summary>
        public int ThisMonthSessionCount { get; private set; }

        /// <summary>
        /// Возвращает переданный объем данных (байт) в текущем месяце
        /// </summary>
        public long ThisMonthGprsTraffic { get; private set; }

        /// <summary>
        /// Возвращает количество сеансов в прошлом месяце
        /// </summary>
        public int PrevMonthSessionCount { get; private set; }

        /// <summary>
        /// Возвращает переданный объем данных (байт) в прошлом месяце
        /// </summary>
        public long PrevMonthGprsTraffic { get; private set; }

        /// <summary>
        /// Создаёт экземпляр класса
        /// </summary>
        /// <param name="todaySessionCount">Количество сеансов за текущие сутки</param>
        /// <param name="todayGprsTraffic">Переданный объем данных за текущие сутки</param>
        /// <param name="yesterdaySessionCount">Количество сеансов в предыдущие сутки</param>
        /// <param name="yesterdayGprsTraffic">Переданный объем данных за предыдущие сутки</param>
        /// <param name="thisMonthSessionCount">Количество сеансов в текущем месяце</param>
        /// <param name="thisMonthGprsTraffic">Переданный объем данных за текущий месяц</param>
        /// <param name="prevMonthSessionCount">Количество сеансов в предыдущем месяце</param>
        /// <param name="prevMonthGprsTraffic">Переданный объем данных за предыдущий месяц</param>
        internal GprsModemStatistics(int todaySessionCount, long todayGprsTraffic,
            int yesterdaySessionCount, long yesterdayGprsTraffic,
            int thisMonthSessionCount, long thisMonthGprsTraffic,
            int prevMonthSessionCount, long prevMonthGprsTraffic)
        {
            // The values are stored exactly as given, with no range or consistency checks. The
            // properties have private setters, so the snapshot cannot change after construction.
            TodaySessionCount = todaySessionCount;
            TodayGprsTraffic = todayGprsTraffic;

            // Each period is a pair of session count (int) and traffic in bytes (long). Because
            // int converts implicitly to long, a count passed into a traffic slot still compiles.
            YesterdaySessionCount = yesterdaySessionCount;
            YesterdayGprsTraffic = yesterdayGprsTraffic;

            ThisMonthSessionCount = thisMonthSessionCount;
            ThisMonthGprsTraffic = thisMonthGprsTraffic;

            PrevMonthSessionCount = prevMonthSessionCount;
            PrevMonthGprsTraffic = prevMonthGprsTraffic;
        }
    }
}

namespace Rallatro.UpdateService.Core
{
    using System;

    /// <summary>
    /// Вычисляет текущую скорость загрузки.
    /// </summary>
    internal class DownloadSpeedCalculator
    {
        private object calcSpeedSync = new object();

        /// <summary>
        /// Elapsed time uses the local wall clock, so clock changes shift the computed speed.
        /// </summary>
        private DateTime startTime;

        /// <summary>
        /// Создает экземпляр класса DownloadSpeedCalculator.
        /// </summary>
        public DownloadSpeedCalculator()
        {
            Reset();
        }

        /// <summary>
        /// Сбрасывает состояние вычислителя скорости загрузки.
        /// </summary>
        public void Reset()
        {
            startTime = DateTime.Now;
        }

        /// <summary>
        /// Вычисляет текущую скорость загрузки.
        /// </summary>
        /// <param name="downloadedBytes">Количество загруженных байт.</param>
        /// <returns>Текущая скорость загрузки в байт/сек.</returns>
        public int Calc(long downloadedBytes)
        {
            TimeSpan time = DateTime.Now - startTime;
            // Zero elapsed time returns 0 instead of dividing by zero.
            if (time.TotalSeconds == 0)
                return 0;
            // Average speed since Reset, truncated toward zero. For example, 1,048,576 bytes over
            // 2 s gives 524288.
            return (Int32)(downloadedBytes / time.TotalSeconds);
        }
    }
}

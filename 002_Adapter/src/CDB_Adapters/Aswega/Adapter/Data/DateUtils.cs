using System;
using Rallatro.Data;

namespace Rallatro.Plugins.AswegaAdapter
{
    /// <summary>
    /// Класс преобразования и работы с датой и временем
    /// </summary>
    public class DateUtils
    {
        /// <summary>
        /// Преобразует объект DateTime к строковому виду в соответствии с типом архива
        /// </summary>
        public static string DateTimeToDataTypeString(DateTime dt, DeviceDataType devDataType)
        {
            // при сохранении метки времени сохраняем дату и время в соответствии с типом архива
            if (devDataType == DeviceDataType.Day)
                return dt.ToShortDateString();
            else
                return dt.ToString();
        }

        /// <summary>
        /// Выполняет для указанного типа архива формат метки времени
        /// </summary>
        /// <param name="dataType">тип архива, для которого нужно выполнить формат</param>
        public static DateTime FormatTimeMark(DateTime dt, DeviceDataType dataType)
        {
            // The new DateTime has Kind Unspecified. Types not listed are returned unchanged.
            switch (dataType)
            {
                case DeviceDataType.Day:
                    dt = new DateTime(dt.Year, dt.Month, dt.Day);
                    break;

                case DeviceDataType.Month:
                    // 2024-03-17 10:45 becomes 2024-03-01 00:00.
                    dt = new DateTime(dt.Year, dt.Month, 1);
                    break;

                case DeviceDataType.Hour:
                    // часовые срезы - без минут и секунд
                    dt = new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, 0, 0);
                    break;

            }
            return dt;
        }

        /// <summary>
        /// Получение текущей даты/времени в соответствии с настройками приборов
        /// </summary>
        public static DateTime GetNowDateAndTime()
        {
            // Local time. 14:37:12 becomes 14:00:00 of the same day.
            DateTime now = DateTime.Now;
            // убираем минуты и секунды
            now = now.Date.AddHours(now.Hour);
            return now;
        }

        /// <summary>
        /// Возвращает новое значение даты, которое получено при прибавлении указанного времени в зависимости от типа.
        /// </summary>
        public static DateTime DateAdd(DeviceDataType devDataType, DateTime date, int count)
        {
            // Types not listed return the date unchanged. Negative counts move the date backwards.
            switch (devDataType)
            {
                case DeviceDataType.Day:
                    date = date.AddDays(count);
                    break;
                case DeviceDataType.Hour:
                    date = date.AddHours(count);
                    break;
                case DeviceDataType.Month:
                    date = date.AddMonths(count);
                    break;
            }
            return date;
        }

        /// <summary>
        /// Вычисляет значение разницы между двумя значениями времени в зависимости от типа
        /// </summary>
        public static long DateDiff(DeviceDataType devDateType, DateTime dt1, DateTime dt2)
        {
            if (devDateType == DeviceDataType.Month)
            {
                // Only month and year are compared, so Jan 31 to Feb 1 counts as 1, and 2023-11 to
                // 2024-02 counts as 3.
                return dt2.Month - dt1.Month + 12 * (dt2.Year - dt1.Year);
            }
            else
            {
                // The result is positive when dt2 is later than dt1.
                TimeSpan result = dt2 - dt1;
                switch (devDateType)
                {
                    case DeviceDataType.Day:
                        return Round(result.TotalDays);
                    case DeviceDataType.Hour:
                        return Round(result.TotalHours);
                }
                // Any other type gives 0.
                return 0;
            }
        }
        /// <summary>
        /// Округляет с отброском дробной части.
        /// </summary>
        private static long Round(double dVal)
        {
            // Truncates toward zero: 1.9 becomes 1 and -1.9 becomes -1, so partial periods never
            // count.
            if (dVal >= 0)
                return (long)Math.Floor(dVal);
            else
                return (long)Math.Ceiling(dVal);
        }

        /// <summary>
        /// Получает длинную форму записи даты
        /// </summary>
        public static int GetYearLongForm(int YearValue)
        {
            // если диапазон [0..79] - значит значение года 200х. Например: 78 - 2078, 0 - 2000
            if (0 <= YearValue && YearValue < 80)
                return YearValue + 2000;
            else if (YearValue <= 99)
                return YearValue + 1900;
            else if (YearValue > 0 && YearValue < 2100)
                return YearValue;

            throw new Exception(String.Format("Ошибка преобразования года в полную форму записи - некорректное значение года: {0}", YearValue));
        }

        /// <summary>
        /// Получает короткую форму записи года
        /// </summary>
        public static byte GetYearShortForm(int YearValue)
        {
            // 02000 is the decimal 2000, since C# has no octal literals. 2024 gives 24 and 1987
            // gives 87. Values from 256 to 1899, and negative values, throw.
            if (YearValue >= 2000)
                return (byte)(YearValue - 02000);
            else if (1900 <= YearValue && YearValue < 2000)
                return (byte)(YearValue - 01900);
            else if (0 <= YearValue && YearValue <= 255)
                return (byte)YearValue;

            throw new Exception(String.Format("Ошибка преобразования года в короткую форму записи - некорректное значение года: {0}", YearValue));
        }
    }
}

/*
 * Builds and throws the exceptions used for argument, date and session checks, with Russian
 * messages. Every method throws on every path and so never returns normally.
 */
using System;
using System.ComponentModel;

namespace Rallatro
{
    /// <summary>
    /// Генерация исключительных ситуаций RALLATRO.
    /// </summary>
    static class ThrowHelper
    {
        /// <summary>
        /// Выбрасывает исключение <see cref="InvalidOperationException"/>, указывая, что текущий поток не выполняется в рамках сеанса работы пользователя.
        /// </summary>
        internal static void ThrowNoUserSessionException()
        {
            throw new InvalidOperationException("Текущий поток не выполняется в рамках сеанса работы пользователя.");
        }

        internal static void ThrowStartDateIsGreaterThanEndDateException(DateTime startDate, DateTime endDate)
        {
            // Both dates are formatted into the message using the current culture's default
            // DateTime format.
            throw new ArgumentException(string.Format("Дата и время начала периода {0} не может быть больше даты и времени его окончания {1}.", startDate, endDate));
        }
        internal static void ThrowInvalidDateTimeException(DateTime dateTime, string paramName)
        {
            // The wrong date is passed as the exception's actual value, next to the parameter
            // name.
            throw new ArgumentOutOfRangeException(paramName, dateTime, "Дата задана неверно.");
        }


        internal static void ThrowInvalidDataTypeException(Data.DeviceDataType dataType, string argumentName)
        {
            // The enum value is passed as short, and the exception records it with the
            // DeviceDataType enum type.
            throw new InvalidEnumArgumentException(argumentName, (short)dataType, typeof(Data.DeviceDataType));
        }

        internal static void ThrowInvalidIdentifierException(string paramName)
        {
            throw new ArgumentException("Идентификатор записи задан неверно.", paramName);            
        }

    }
}

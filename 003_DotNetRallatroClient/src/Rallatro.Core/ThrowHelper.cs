/*
 * Throw helpers that create argument, enum and support exceptions with fixed messages. Each method
 * always throws and never returns.
 */
using System;
using System.ComponentModel;
using Rallatro.Data;
using Rallatro.Core;

namespace Rallatro
{
	public static class ThrowHelper
	{
		// Интервал [startDate, endDate) пуст, так как дата старта после даты окончания
		public static void ThrowStartDateIsGreaterThanEndDateException(DateTime startDate, DateTime endDate)
		{
			throw new ArgumentException($"Дата и время начала периода {startDate} не может быть больше даты и времени его окончания {endDate}.");
		}

		public static void ThrowInvalidDateTimeException(DateTime dateTime, string paramName)
		{
			throw new ArgumentOutOfRangeException(paramName, dateTime, "Дата задана неверно.");
		}

		public static void ThrowInvalidDataTypeException(DeviceDataType dataType, string argumentName)
		{
			// Reports the numeric value and the enum type of the rejected DeviceDataType, not its
			// name.
			throw new InvalidEnumArgumentException(argumentName, (int)dataType, typeof(DeviceDataType));
		}

		public static void ThrowInvalidIdentifierException(string paramName)
		{
			throw new ArgumentException("Идентификатор записи задан неверно.", paramName);
		}

		public static void ThrowEmptyValueException(string paramName)
		{
			throw new ArgumentException("Параметр не может быть пустым.", paramName);
		}

		public static void ThrowInvalidSystemType(SystemType systemType)
		{
			// The system type's ToString output is appended to the message, so the message shows
			// the member name when the value is defined.
			throw new NotSupportedException("Неподдерживаемый тип системы: " + systemType.ToString());
		}
	}
}

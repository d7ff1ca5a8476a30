/*
 * Builds, without throwing them, the argument exceptions raised by the data types in this
 * namespace, so callers write "throw DataThrowHelper.NewX(...)". Each exception names the
 * offending parameter. The out-of-range variants also carry the rejected value, so it shows in the
 * exception.
 */
using Rallatro.Core;
using System;

namespace Rallatro.Data
{
    class DataThrowHelper
    {
        internal static Exception NewInvalidResourceKindException(ResourceKind resourceKind)
        {
            return new ArgumentOutOfRangeException(nameof(resourceKind), resourceKind, "Вид ресурса задан неверно.");
        }

        internal static Exception NewEmptyDateTimeException()
        {
            // The parameter name is a literal string because this helper has no dateTime parameter
            // of its own to pass to nameof.
            return new ArgumentException("Дата и время должно быть задано.", "dateTime");
        }

        internal static Exception NewNullParamNameException()
        {
            return new ArgumentNullException("paramName");
        }

        internal static Exception NewEmptyParamNameException()
        {
            return new ArgumentException("Имя параметра не может быть пустым.", "paramName");
        }

        internal static Exception NewParamNameNotFoundException(string paramName)
        {
            return new ArgumentOutOfRangeException(nameof(paramName), paramName, "Параметра с таким именем не существует.");
        }
    }
}

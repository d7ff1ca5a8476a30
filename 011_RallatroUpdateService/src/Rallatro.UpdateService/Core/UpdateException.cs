/*
 * Exception type for update failures. The downloader and the installer rewrap lower-level errors
 * into it with a readable message.
 */
using System;

namespace Rallatro.UpdateService.Core
{
    /// <summary>
    /// Описывает ошибку обновления
    /// </summary>
    internal class UpdateException : Exception
    {
        public UpdateException(string message) : base(message) { }

        public UpdateException(string message, Exception innerException) : base(message, innerException) { }
    }
}

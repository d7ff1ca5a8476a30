/*
 * Thrown by the downloader when Cancel was requested; it carries a fixed message.
 */
using System;

namespace Rallatro.UpdateService.Core
{
    internal class UserCancelledException : Exception
    {
        public UserCancelledException() : base("Отменено пользователем.") { }
    }
}

/*
 * Exception type carrying only a message, with no extra state.
 */
using System;

namespace Rallatro.Plugins.ValtaVo
{
    class UserException : Exception
    {
        internal UserException(string message) : base(message)
        {
        }
    }
}

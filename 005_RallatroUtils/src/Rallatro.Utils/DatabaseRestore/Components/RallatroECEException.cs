/*
 * Message-only exception that the service start and stop code throws.
 */
using System;

namespace Rallatro.Tools.DatabaseRestore
{
    internal class RallatroException : Exception
    {
        public RallatroException(string message)
            : base(message)
        { }
    }
}

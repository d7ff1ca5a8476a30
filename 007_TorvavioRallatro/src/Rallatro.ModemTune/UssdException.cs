/*
 * Exception for USSD request handling that carries the network's response text in NetworkResponse
 * alongside the message.
 */
using System;

namespace Rallatro.Tools.ModemTune
{
    /// <summary>
    /// Исключение, возникающее при обработке USSD-запроса.
    /// </summary>
    internal class UssdException : Exception
    {
        public String NetworkResponse;

        internal UssdException(String message, String networkResponse)
            : base(message)
        {
            NetworkResponse = networkResponse;
        }
    }
}

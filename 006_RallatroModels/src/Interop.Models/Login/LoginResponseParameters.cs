using Rallatro.Administration;
using Rallatro.Core;
using System;

namespace Rallatro.Interop.Login
{
    /// <summary>
    /// Параметры ответа на запрос LoginRequest.
    /// </summary>
    public class LoginResponseParameters
    {
        /// <summary>
        /// Необходимо передавать разовый пароль.
        /// </summary>
        public bool OneTimePasswordRequired { get; set; }
        /// <summary>
        /// Дата и время следующего запроса разового пароля.
        /// </summary>
        public DateTime? NextOneTimePasswordRequestAt { get; set; }
        /// <summary>
        /// Токен аутентификации к приложению
        /// </summary>
        public string Token { get; set; }
        /// <summary>
        /// Время истечения токена (в течение одной минуты сервер получит запрос и действие токена будет продлено, иначе он истечет)
        /// </summary>
        public DateTime TokenExpiration { get; set; }
    }
}

namespace Rallatro.Interop
{
    /// <summary>
    /// Тип разрешения OAuth 2.0 (grant_type).
    /// </summary>
    public enum OAuth2GrantType
    {
        /// <summary>
        /// Код авторизации.
        /// </summary>
        authorization_code = 0,

        /// <summary>
        /// Маркер обновления.
        /// </summary>
        refresh_token = 1,

        /// <summary>
        /// Имя и пароль.
        /// </summary>
        password = 2,

        /// <summary>
        /// Учётные данные клиента.
        /// </summary>
        client_credentials = 3,
    }
}

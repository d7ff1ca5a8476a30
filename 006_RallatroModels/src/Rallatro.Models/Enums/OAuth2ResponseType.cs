namespace Rallatro.Interop
{
    /// <summary>
    /// Тип ответа авторизации OAuth 2.0 (response_type).
    /// </summary>
    public enum OAuth2ResponseType
    {
        /// <summary>
        /// Код авторизации.
        /// </summary>
        code = 0,

        /// <summary>
        /// Маркер доступа.
        /// </summary>
        token = 1,
    }
}

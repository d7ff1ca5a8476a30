namespace Rallatro.Interop
{
    /// <summary>
    /// Метод проверки кода PKCE (code_challenge_method).
    /// </summary>
    public enum OAuth2CodeChallengeMethod
    {
        /// <summary>
        /// Без преобразования.
        /// </summary>
        plain = 0,

        /// <summary>
        /// SHA-256.
        /// </summary>
        S256 = 1,
    }
}

using System.Text.Json.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Ответ на запрос регистрации в multi-factor приложении
    /// </summary>
    public class RegisterMultiFactorAppResponse
    {
        /// <summary>
        /// OTP ключ в формате QR-кода
        /// </summary>
        public DownloadTemporaryFileResponseParameters QRCodeFile { get; set; }

        /// <summary>
        /// Ссылка для регистрации в multi-factor приложении
        /// </summary>
        public string Url { get; set; }
    }
}

using System.Text.Json.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Ответ на запрос ссылки для подключения к боту Telegram.
    /// </summary>
    public class TelegramDeepLinkResponseParameters
    {
        /// <summary>
        /// QR-код для аккаунта бота Telegram
        /// </summary>
        public DownloadTemporaryFileResponseParameters QRCodeFile { get; set; }

        /// <summary>
        /// DeepLink для подключения к аккаунту бота Telegram
        /// </summary>
        public string DeepLinkURL { get; set; }
    }
}

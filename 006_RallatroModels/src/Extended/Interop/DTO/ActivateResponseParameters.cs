using System.Text.Json.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Параметры запроса на активацию ПО.
    /// </summary>
    public class ActivateRequestParameters
    {
        /// <summary>
        /// Бинарные данные файла лицензии активации ПО.
        /// </summary>
        public byte[] LicenseData { get; set; }
    }
}

/*
 * An HTTP update source for the manufacturer's servers that adds pre-release detection and
 * response-signature checking. Pre-release status is fixed at construction from the last segment
 * of the source address. For validation it holds an RSA key and helpers to make a random nonce and
 * to verify a SHA-256 RSA signature over a request's fields, which are serialised in a fixed
 * order. The request and response shapes are the JSON classes at the end. Availability checks and
 * file access come unchanged from the HTTP source.
 */
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Text;
using System.IO;
using System.DirectoryServices.ActiveDirectory;
using System.Net.Http.Headers;

namespace Rallatro.UpdateService.Core
{
    using RallatroLicenseType = Activation.RallatroLicenseType;

    /// <summary>
    /// Источник обновлений на серверах производителя
    /// </summary>
    internal class UpdateSourceRallatro : UpdateSourceHttp
    {
        public const string VerifyUrl = "http://activate.example/validate/v1";

        /// <summary>
        /// Public key that VerifySignature checks against; the constructor rejects null.
        /// </summary>
        private RSACryptoServiceProvider validateProvider;

        public bool IsPreRelease { get; }

        public UpdateSourceRallatro(Uri uri, ProxySettings proxy, RSACryptoServiceProvider validateProvider) : base(uri, proxy)
        {
            this.validateProvider = validateProvider ?? throw new ArgumentNullException(nameof(validateProvider));

            IsPreRelease = GetPrerelease(uri);
        }

        private static bool GetPrerelease(Uri uri)
        {
            // Examples after trimming the slash and upper-casing: '2-rc/' gives '2-RC', a
            // pre-release, and 'next' matches exactly. 'LATEST' ends in TEST but not '-TEST', so
            // it does not match. A root address has the segment '/', which trims to empty and
            // matches nothing.
            var lastSegment = uri.Segments.LastOrDefault();
            if (string.IsNullOrEmpty(lastSegment)) return false;

            lastSegment = lastSegment.TrimEnd('/').ToUpperInvariant();

            var markers = new[] { "RC", "BETA", "ALPHA", "NEXT", "TEST" };

            return markers.Any(marker => lastSegment.EndsWith("-" + marker) || lastSegment == marker);
        }


        public override string ToString()
        {
            return $"Серверы ООО \"Пример Софт\" ({Uri.AbsoluteUri})";
        }

        public override async Task CheckAvailability()
        {
            await base.CheckAvailability();
        }

        /// <summary>
        /// Создаёт случайную строку для соли
        /// </summary>
        private string CreateNonce()
        {
            // 128 random bytes encode to 172 Base64 characters.
            var bytes = new byte[128];
            using (var rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(bytes);
            }
            return Convert.ToBase64String(bytes);
        }

        /// <summary>
        /// Проверяет ЭП
        /// </summary>
        private bool VerifySignature(UpdateSourceRallatroValidateRequest request, string signature)
        {
            // The field order here must equal the order the signer used, since the signed bytes
            // are compared exactly. The byte license type goes to the enum here and back to a byte
            // inside.
            var data = ConvertToByteArray(
                request.BuildNumber,
                (RallatroLicenseType)request.LicenseType,
                request.LicenseNumber,
                request.NodeLicenseCount,
                request.CommunalPollLicenseCount,
                request.LicenseExpireDate,
                request.SubscriptionExpireDate,
                request.Fingerprint,
                request.Nonce);

            // The signature is Base64; a malformed string makes FromBase64String throw
            // FormatException instead of returning false.
            return validateProvider.VerifyData(data, new SHA256CryptoServiceProvider(), Convert.FromBase64String(signature));

        }

        /// <summary>
        /// Конвертирует данные в массив байтов
        /// </summary>
        private byte[] ConvertToByteArray(int buildNumber, RallatroLicenseType licenseType, string licenseNumber, int nodeLicenseCount,
            int communalPollLicenseCount, DateTime licenseExpireDate, DateTime subscriptionExpireDate, string fingerprint, string nonce)
        {
            using (var stream = new MemoryStream())
            {
                // Every value is written as text with no separators. Dates go in as OLE Automation
                // day counts. Because Encoding.UTF8 emits its byte order mark at stream start, the
                // data begins with that mark.
                using (var writer = new StreamWriter(stream, Encoding.UTF8))
                {
                    writer.Write(buildNumber);
                    writer.Write((byte)licenseType);
                    writer.Write(licenseNumber);
                    writer.Write(nodeLicenseCount);
                    writer.Write(communalPollLicenseCount);
                    writer.Write(licenseExpireDate.ToOADate());
                    writer.Write(subscriptionExpireDate.ToOADate());
                    writer.Write(fingerprint);
                    writer.Write(nonce);
                }

                // Read only after the writer is disposed, so its buffer has been flushed into the
                // stream; MemoryStream.ToArray still works once the stream is closed.
                return stream.ToArray();
            }

        }
    }

    /// <summary>
    /// JSON body of a validation request. Property names are the camelCase keys on the wire, and
    /// the same fields, plus the nonce, feed the signed byte sequence.
    /// </summary>
    internal class UpdateSourceRallatroValidateRequest
    {
        [JsonProperty("buildNumber")]
        public int BuildNumber { get; set; }

        [JsonProperty("fingerprint")]
        public string Fingerprint { get; set; }

        [JsonProperty("licenseNumber")]
        public string LicenseNumber { get; set; }

        [JsonProperty("licenseType")]
        public byte LicenseType { get; set; }

        [JsonProperty("nodeLicenseCount")]
        public int NodeLicenseCount { get; set; }

        [JsonProperty("communalPollLicenseCount")]
        public int CommunalPollLicenseCount { get; set; }

        [JsonProperty("licenseExpireDate")]
        public DateTime LicenseExpireDate { get; set; }

        [JsonProperty("subscriptionExpireDate")]
        public DateTime SubscriptionExpireDate { get; set; }

        [JsonProperty("nonce")]
        public string Nonce { get; set; }
    }

    /// <summary>
    /// JSON validation reply: the verdict, a message, and a Base64 signature in the form
    /// VerifySignature expects.
    /// </summary>
    internal class UpdateSourceRallatroValidateReponse
    {
        [JsonProperty("isValid")]
        public bool IsValid { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("signature")]
        public string Signature { get; set; }
    }
}
